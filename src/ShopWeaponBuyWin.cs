/*
 * Weapon detail window that runs in buy mode or equip mode. refresUI stores the weapon, picks
 * buttons for the mode, fills the attribute list and sets the tips sprite. Buying deducts gold and
 * diamonds and switches the window to equip mode; equipping loads the weapon into the main or back
 * slot and closes. Closing fires an event so the shop redraws its rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopWeaponBuyWin : MonoBehaviour {
    private GameObject m_mainGo;
    private GameObject mWeaponDot;
    private WeaponUnion weaponIcon;
    private WeaponData weaponData;
    private GameObject DetailInfo;
    // 购买
    private GameObject BuyBtn;
    // 确认
    private GameObject ConfirmBtn;
    private GameObject Main;
    private GameObject Back;
    private GameObject mTips;
    private void Awake()
    {
        mTips = transform.Find("Tips").gameObject;
        mTips.SetActive(false);
        BuyBtn = transform.Find("BuyBtn").gameObject;
        UIEventListener.Get(BuyBtn).onClick = buyWeapon;
        ConfirmBtn = transform.Find("ConfirmBtn").gameObject;
        UIEventListener.Get(ConfirmBtn).onClick = ClickConfirmBtn;
        Main = transform.Find("ReplaceMain").gameObject;
        Back = transform.Find("ReplaceBack").gameObject;
        UIEventListener.Get(Main).onClick = ReplaceMainWeapon;
        UIEventListener.Get(Back).onClick = ReplaceBackWeapon;
        GameObject closeBtn = transform.Find("CloseBtn").gameObject;
        UIEventListener.Get(closeBtn).onClick = closeWin;

        m_mainGo = transform.Find("WeaponUnion").gameObject;
        m_mainGo.SetActive(true);
        // The icon script is added here, so Awake must run before refresUI.
        weaponIcon = m_mainGo.AddComponent<WeaponUnion>();
        DetailInfo = transform.Find("DetailInfo").gameObject;
    }
    public void refresUI(WeaponData data,bool ifShowWeapon)
    {
        weaponData = data;
        weaponIcon.refresh(weaponData, -1);
        // ifShowWeapon true means equip mode, false buy mode.
        SetButtn(data, ifShowWeapon);
        // The tips sprite is visible only when the weapon's isBroken flag is set.
        mTips.SetActive(weaponData.isBroken);
        refreshDetailInfo(weaponData);
        RefreshTips();
    }
    private void RefreshTips()
    {
        string tips = "specwords";
        string tipsSp = "tipssp";
        WeaponData weapon = PlayerWeaponDataManager.GetInstance().getWeaponById(weaponData.id);
        UISprite ui = mTips.GetComponent<UISprite>();
        // Unowned weapons use one tips sprite, owned ones with isBroken show none, other owned ones
        // another.
        if (weapon == null)
        {
            ui.spriteName = tips;
        }
        else if (weapon.isBroken)
        {
            ui.spriteName = string.Empty;
        }
        else
        {
            ui.spriteName = tipsSp;
        }
    }
    private void SetButtn( WeaponData data,bool ifShowWeapon)
    {
        // Buy mode shows price, coin and the buy button; equip mode shows the main and back slots.
        // Show weapons get neither the buy button nor the slots, only the confirm button.
        bool canRegist = true;

        m_mainGo.transform.Find("Price").gameObject.SetActive(!ifShowWeapon);
        m_mainGo.transform.Find("coin").gameObject.SetActive(!ifShowWeapon);
        BuyBtn.SetActive(!ifShowWeapon && !data.isShowWeapon);

        Main.SetActive(ifShowWeapon && !data.isShowWeapon);
        Back.SetActive(ifShowWeapon && !data.isShowWeapon);
        ConfirmBtn.SetActive(data.isShowWeapon == canRegist);
        ShowLoadBtn();
    }

    private void buyWeapon( GameObject obj)
    {
        // Gold is checked against the weapon's price, then diamonds against the config gemPirce. A
        // shortfall opens a PropData holding the missing amount, e.g. gem 30 with 12 diamonds
        // shows 18. Nothing is deducted unless both checks pass.
        int gem = weaponData.GetCfg().gemPirce;
        // 货币判断
        if(Charge.Gold < weaponData.price)
        {
            PropData PropData = new PropData(10201, weaponData.price - Charge.Gold);
            ComDialog.GetInstance().ShowProp(PropData,null,null);
        }else if (Charge.Diamond < gem)
        {
            ComDialog.GetInstance().ShowProp(new PropData(10202, gem - Charge.Diamond), null, null);
        }else
        {
            Charge.Gold -= weaponData.price;
            Charge.Diamond -= gem;
            PlayerWeaponDataManager.GetInstance().addWeapon(weaponData);
            // 显示已注册
            SwitchLoadBut();
            List<int> list = new List<int>();
            list.Add(weaponData.id);
            ArsenalShowWeapon.ShowWeapons(list);
        }
    }
    private void ClickConfirmBtn( GameObject obj)
    {
        // An owned weapon with isBroken only closes the window; any other case fires TryPet with
        // state 0.
        WeaponData tmpWeapon = PlayerWeaponDataManager.GetInstance().getWeaponById(weaponData.id);
        if (tmpWeapon != null && tmpWeapon.isBroken)
        {
            closeWin(null);
            return;
        }
        EventManager.GetInstance().dispath(EventKey.TryPet, null, 0);
    }
    private void SwitchLoadBut()
    {
        SetButtn(weaponData, true);
    }
    private void ReplaceMainWeapon( GameObject obj) {

        ShowLoadBtn();
        PlayerWeaponDataManager.GetInstance().loadWeapon(weaponData.id, WeaponData.LoadPos.main);
        Helper.ToastShow("装备成功！");
        closeWin(null);
    }
    private void ReplaceBackWeapon( GameObject obj) {

        ShowLoadBtn();
        PlayerWeaponDataManager.GetInstance().loadWeapon(weaponData.id, WeaponData.LoadPos.back);
        Helper.ToastShow("装备成功！");
        closeWin(null);
    }

    private void ShowLoadBtn()
    {
        // Each slot button shows its check mark when weaponData.loadPos matches that slot.
        CheckLoadBtn(Back, weaponData.loadPos == (int)WeaponData.LoadPos.back);
        CheckLoadBtn(Main, weaponData.loadPos == (int)WeaponData.LoadPos.main);
    }

    private void closeWin(GameObject obj)
    {
        // The close event carries this weapon; the close sound plays only when an audio manager
        // exists.
        AudioManger.inBattle = false;
        EventManager.GetInstance().dispath(EventKey.CloseShopBuyWin, weaponData, 0);
        gameObject.SetActive(false);
    
        if(AudioManger.Instance != null) AudioManger.Instance.PlayGeneAudio(transform.parent.gameObject, AudioCfg.UISound.CloseUI, false, false, 1f, false);
    }
    // 刷新详细属性面板
    private void refreshDetailInfo( WeaponData data)
    {
        if (DetailInfo != null)
        {
            // The Attrunion child is a hidden template that is cloned once per attribute.
            GameObject items = DetailInfo.transform.Find("Attrunion").gameObject;
            items.SetActive(false);
            GameObject list = DetailInfo.transform.Find("AttrList").gameObject;
            // 清空
            while (list.transform.childCount > 0)
            {
                // Each child is detached before Destroy because Destroy takes effect later in the
                // frame; without detaching, childCount would never fall and the loop would not
                // end.
                GameObject attr = list.transform.GetChild(0).gameObject;
                attr.transform.parent = null;
                Destroy(attr);
            }  
            List<float> attr_list = data.getAttrNumList(data) ;
            for (int i = 0; i < attr_list.Count; i++)
            {
                GameObject attr = NGUITools.AddChild(list, items);
                attr.SetActive(true);
                UILabel name = attr.transform.Find("Name").GetComponent<UILabel>();
                // Names come from WeaponData.m_attrName by index, so the attribute list must not
                // be longer than that name table.
                name.text = WeaponData.m_attrName[i];
                UILabel num = attr.transform.Find("Num").GetComponent<UILabel>();
                num.text = attr_list[i].ToString();
            }
            UIGrid AttrGrid = list.transform.GetComponent<UIGrid>();
            if (AttrGrid != null)
            {
                AttrGrid.Reposition();
            }
            
        }
    }
    /// <summary>
    /// select true shows the check and hides the background; false does the opposite.
    /// </summary>
    private void CheckLoadBtn(GameObject obj, bool select = true)
    {
        GameObject bg = obj.transform.Find("Bg").gameObject;
        GameObject check = obj.transform.Find("Check").gameObject;
        bg.SetActive(!select);
        check.SetActive(select);
    }
}
