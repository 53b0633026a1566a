/*
 * Shows the level-up popup after a strengthen: Awake finds the labels and the continue button, and
 * Update rewrites attack, defence, HP and level every frame from class data plus
 * PlayerStrengthenManager.CurrentData. The continue button runs the step 53 guide check and then
 * hides the popup. UI_PlayerInfo calls CheckGuider once its button tween ends, which during step
 * 52 passes the continue button to the guide.
 */
using UnityEngine;

public class UI_PlayerStrengthen : MonoBehaviour {
    private UILabel newAtkNum;
    private UILabel newDefNum;
    private UILabel newHpNum;
    private UILabel newLvNum;
    private GameObject goonBtn;
	// Use this for initialization
	void Awake () {
        newAtkNum = transform.Find("bg/widget/binggo").GetComponent<UILabel>();
        newDefNum = transform.Find("bg/widget/def").GetComponent<UILabel>();
        newHpNum = transform.Find("bg/widget/hp").GetComponent<UILabel>();
        newLvNum = transform.Find("bg/widget/level").GetComponent<UILabel>();
        goonBtn = transform.Find("bg/widget/goon").gameObject;
        UIEventListener.Get(goonBtn).onClick = Close;
	}
	
	// Update is called once per frame
	void Update () {
        // Rewritten every frame while active, so the labels follow Charge.lv right after
        // UI_PlayerInfo raises it.
        newAtkNum.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).physical_attackDamage + PlayerStrengthenManager.CurrentData.addPhysicalAtk);
        newDefNum.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).physical_defend + PlayerStrengthenManager.CurrentData.addArmor);
        newHpNum.text = "" + (int)(PlayerDataManager.GetData(pl.myClassID).hp + PlayerStrengthenManager.CurrentData.addHP);
        newLvNum.text = "" + Charge.lv;
	}

    void Close(GameObject g)
    {
        // The guide check runs before deactivation, so GUIDER_LEVEL is dispatched during step 53
        // even as the popup closes.
        GuiderLevelThree();
        gameObject.SetActive(false);
    }

    public void CheckGuider()
    {
        if (GuiderManager.StepCheck(52, 1, 1))
        {
            UICamera.isOpenGui = true;
            GuiderBehavior.offsetPos = new Vector3(0, 0, -120f);
            GameObject btn = GuiderManager.CheckGuidClone(52, goonBtn, true, Close, false);
        }
    }

    public void GuiderLevelThree()
    {
        if (GuiderManager.StepCheck(53, 1, 1))
        {
            EventManager.GetInstance().dispath(EventKey.GUIDER_LEVEL, null, 0);
        }
    }
}
