/*
 * For each addGlod event, spawns a copy of the "glod" prefab just above the given transform, plus
 * a coin sprite that CoinFly flies to the "wujinMoney" sibling. The subscription made in Awake is
 * removed in OnDestroy.
 */
using UnityEngine;

public class CoinFlyManager : MonoBehaviour {

	GameObject all;
	Transform target;
	GameObject copy;

	void Awake(){
		target = transform.parent.Find ("wujinMoney") ;
		copy = transform.Find ("Sprite").gameObject;
		copy.SetActive (false);
		all = Resources.Load ("glod") as GameObject;
		// The loaded prefab is deactivated, so every copy starts inactive until ShowCoin activates
		// it.
		all.SetActive (false);
		EventManager.GetInstance ().addEvent (EventKey.addGlod, ShowCoin);

		if (UICamera.mainCamera == null) {
			UIRoot ui = UIRoot.list [0];
			Camera cam = ui.GetComponentInChildren<Camera> ();
			UICamera.mainCamera = cam;
		}
	}


	void OnDestroy(){
		EventManager.GetInstance ().removeEvent (EventKey.addGlod, ShowCoin);
	}

	public void ShowCoin(object arg , int num){
		// arg is expected to be a Transform; its position places both spawned objects.
		Transform tran = arg as Transform;
		GameObject m_first = Instantiate (all) as GameObject;

		m_first.transform.localScale = Vector3.one;
		m_first.SetActive (true);
		m_first.transform.position = tran.position + Vector3.up * 1;
		GameObject example = Instantiate (copy) as GameObject;
		example.transform.parent = this.transform;
		example.transform.localScale = Vector3.one;
		example.SetActive (true);
		CoinFly f = example.AddComponent<CoinFly> ();
		f.SetAnaPath (tran, target);
	}



}
