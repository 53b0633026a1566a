/*
 * Shows a blood bar above an object: Awake finds the child named BloodBar and adds the component
 * if it lacks one, and Update passes _playerObj's position, HP as a fraction of 100 and Level to
 * it each frame.
 */
using UnityEngine;

public class ShowName : MonoBehaviour 
{
	Camera _camera;
	
	/// <summary>
	/// The new keyword hides the inherited Object.name.
	/// </summary>
	public new string name = "我是NPC";
	public GameObject _playerObj;
	
	public int HP = 100;
	public int Level = 1;

	BloodBar bloodBar;
	
	float showTime = 0;

	bool IsHited = false;
	float HitTime = 0;

	#region 外部接口
	// 受到伤害时调用
	public void Displayer()
	{
		HitTime = Time.time;
		IsHited = true;
	}
	#endregion

    void Awake()
    {
        Transform objtTrans = transform.Find("BloodBar");
        if (objtTrans != null)
        {
            bloodBar = objtTrans.GetComponent<BloodBar>();
            if (bloodBar == null)
                bloodBar = objtTrans.gameObject.AddComponent<BloodBar>();
        }
    }
	void Start () 
	{
		_camera = Camera.main;
	}
	

	void Update () 
	{
		if (Time.time - HitTime > 1.0f)
		{
		}

        if(bloodBar != null)
        {
            Vector3 pos = _playerObj.transform.position;
            // HP 75 gives 0.75.
            float blood = HP / 100f;
            bloodBar.updateRefresh(pos, blood, Level);
        }
	}

	/// <summary>
	/// Shows only when HP is at most 50 or the object was hit, the GUI flag is off, and HP is above
	/// 0.
	/// </summary>
	bool checkShow()
	{
		if (HP > 50 && !IsHited)
			return false;

		if (StyleManager.isShowGUI || HP <= 0)
			return false;

		return true;
	}
}
