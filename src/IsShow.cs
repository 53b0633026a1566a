using UnityEngine;

/// <summary>
/// On the FPS camera: holds the level's AI factory, which SceneManage hands over (getAIF) once it has created it.
/// </summary>
public class IsShow : MonoBehaviour
{
	public AIFactory aif;

	public void getAIF()
	{
		aif = GameObject.FindGameObjectWithTag("AIFactroy").GetComponent<AIFactory>();
	}
}
