/*
 * Displays weapon models kept as children of this object, each named by its weapon id. ShowWeapon
 * hides every child, then shows the ones named weaponNear and weaponNow, adds a DragChater if one
 * is missing, and switches each between its normal and break sub-models. EventUIGunModel is a
 * small payload carrying a weapon id, a break time and a ShowPos.
 */
using UnityEngine;
   
public class EventUIGunModel
{
    public int WeaponID;
    public int BreakTime;
    public UIGunModelManager.ShowPos pos;
    public EventUIGunModel(int weaponId, int breakTime,UIGunModelManager.ShowPos Pos)
    {
        WeaponID = weaponId;
        BreakTime = breakTime;
        pos = Pos;
    }
}

/// <summary>
/// UIGun模型采用自旋转方式显示
/// </summary>
public class UIGunModelManager : MonoBehaviour
{
    public enum ShowPos
    {
        Wall = 0,        //武器墙
        UIDetail,        //武器详情
    }

    public Transform UIGunPos;
    Transform ParentNow;
    Transform ParentNear;
    Vector3 NowRot = new Vector3(0, 0, 0);
    Vector3 OriScale = new Vector3(0.1f, 0.1f, 0.1f);
    Vector3 ZoomScale = new Vector3(0.17f, 0.17f, 0.17f);
	// Use this for initialization

    /// <summary>
    /// Wall界面隐藏所有的武器模型，然后显示第一把
    /// </summary>
	void Awake () 
    {
        // Makes only the child named "0" visible at startup.
        ShowWeapon(0, 0, UIGunModelManager.ShowPos.UIDetail);
	}

    public void ShowWallWeapon()
    {
        ShowWeapon(0, 0, UIGunModelManager.ShowPos.UIDetail);
    }
	
    public void ShowWeapon(int weaponNear, int weaponNow, UIGunModelManager.ShowPos pos, bool isBreak = false) 
    {
        //武器显示模型先全部隐藏
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Every child is hidden first, so only the requested models stay visible.
            GameObject BreakModel = this.transform.GetChild(i).gameObject;
            BreakModel.SetActive(false);
        }

        //处理旧的武器模型
        Transform NearObj = this.transform.Find(weaponNear.ToString());

        // A child whose name is not found is skipped, with no error.
        if (NearObj != null)
        {
            // The DragChater is added once and then reused on later calls.
            DragChater DragScript = NearObj.transform.GetComponent<DragChater>();
            if (DragScript == null)
            {
                DragScript = NearObj.gameObject.AddComponent<DragChater>();
            }

            NearObj.gameObject.SetActive(true);
            ShowBreak(NearObj.gameObject, isBreak);
        }        

        //处理当前的武器模型
        Transform ShowObj = this.transform.Find(weaponNow.ToString());

        // When weaponNear equals weaponNow the same child is handled twice, which gives the same
        // result.
        if (ShowObj != null)
        {
            DragChater DragScript = ShowObj.transform.GetComponent<DragChater>();
            if (DragScript == null)
            {
                DragScript = ShowObj.gameObject.AddComponent<DragChater>();
            }

            ShowObj.gameObject.SetActive(true);
            ShowBreak(ShowObj.gameObject, isBreak);
        }
    }

    private void ShowBreak(GameObject breakModel, bool showBreakModel)
    {
        // For a model named "12" this looks for "12g" and "12g_tupo". With isBreak true,
        // "12g_tupo" is shown and "12g" hidden. A sub-model that is missing is skipped.
        string str = breakModel.name;
        string breaknameAdd = "g";
        string breaknameAdd2 = "g_tupo";
        string newGun = str + breaknameAdd;
        string newGuntupo = str + breaknameAdd2;

        Transform gModel = breakModel.transform.Find(newGun);
        if (gModel != null)
            gModel.gameObject.SetActive(!showBreakModel);
        
        Transform breakGModle = breakModel.transform.Find(newGuntupo);
        if (breakGModle != null)
            breakGModle.gameObject.SetActive(showBreakModel);
    }
}
