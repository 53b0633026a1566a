/*
 * Draws one weapon row in the shop and handles its clicks, direct buy button and horizontal drags.
 * Clicks and drags become events for ShopWeapon, and direct buys deduct currency and redraw the
 * row. refreshUI stores the weapon in mCurWeaponData, which the shop later reads to look the
 * weapon up again by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopWeaponUnion : MonoBehaviour {
    // 缓存数据给外部使用
    public WeaponData mCurWeaponData;
    private UISprite icon;
    private UILabel Name;
    private UILabel PowAdd;
    private UILabel price;
    private UISprite Apt;
    private UISprite mBg;
    private UISprite mArrow;
    
    private GameObject mBuyBtn;
    private void Awake()
    {
        // 按钮
        mBuyBtn = transform.Find("BuyBtn").gameObject;
        UIEventListener.Get(mBuyBtn).onClick = BuyWeaponDirectly;
        UIEventListener.Get(gameObject).onClick = showBuyWin;

        icon = transform.Find("Icon").GetComponent<UISprite>();
		Name = transform.Find("Name").GetComponent<UILabel>();
		PowAdd = transform.Find("PowAdd").GetComponent<UILabel>();
		Transform priceTran = transform.Find("Price");
		if (priceTran != null) {
			price = priceTran.GetComponent<UILabel> ();
		}
        Apt = transform.Find("Apt").GetComponent<UISprite>();
        mBg = transform.Find("bg").GetComponent<UISprite>();
        mArrow = transform.Find("UpArrow").GetComponent<UISprite>();
    }
    private void OnDrag(Vector2 dir)
    {
        // Drags of more than 10 units send MoveShopWeapons: state 0 for leftward, state 1 for
        // rightward.
        if(dir.x < -10)
        {
            EventManager.GetInstance().dispath(EventKey.MoveShopWeapons, null,0);
        }
        if (dir.x > 10)
        {
            EventManager.GetInstance().dispath(EventKey.MoveShopWeapons, null, 1);
        }
    }
    private void showBuyWin( GameObject obj)
    {
        // Show weapons and already bought ones open the window in equip mode; otherwise gold is
        // checked against the cfg coinPirce value first.
        if (mCurWeaponData.isShowWeapon)
        {
            EventManager.GetInstance().dispath(EventKey.OpenShopBuyWin, mCurWeaponData,1);
            return;
        }
        if (mCurWeaponData.buyFlag)
        {
            EventManager.GetInstance().dispath(EventKey.OpenShopBuyWin, mCurWeaponData, 1);
            return;
        }
        // 货币判断
        if (Charge.Gold < mCurWeaponData.GetCfg().coinPirce)
        {
            PropData PropData = new PropData(10201, mCurWeaponData.GetCfg().coinPirce - Charge.Gold);
            ComDialog.GetInstance().ShowProp(PropData,null,null);
            return;
        }
        EventManager.GetInstance().dispath(EventKey.OpenShopBuyWin, mCurWeaponData,0);
    }
    /// <summary>
    /// Show weapons only open the window; other weapons must pass the gold and diamond checks
    /// before anything is deducted.
    /// </summary>
    private void BuyWeaponDirectly( GameObject obj)
    {
        if (mCurWeaponData.isShowWeapon)
        {
            EventManager.GetInstance().dispath(EventKey.OpenShopBuyWin, mCurWeaponData, 1);
            return;
        }
        // 货币判断
        if (Charge.Gold < mCurWeaponData.GetCfg().coinPirce)
        {
            PropData PropData = new PropData(10201, mCurWeaponData.GetCfg().coinPirce - Charge.Gold);
            ComDialog.GetInstance().ShowProp(PropData,null,null);
            return;
        }
        int gem = mCurWeaponData.GetCfg().gemPirce;
        if (Charge.Diamond < gem)
        {
            ComDialog.GetInstance().ShowProp(new PropData(10202, gem - Charge.Diamond), null, null);
            return;
        }
        // Direct buy charges the cfg coinPirce value, while the buy window charges price, and the row
        // shows price.
        Charge.Gold -= mCurWeaponData.GetCfg().coinPirce;
        Charge.Diamond -= gem;
        PlayerWeaponDataManager.GetInstance().addWeapon(mCurWeaponData);
        // 显示已注册
        List<int> list = new List<int>();
        list.Add(mCurWeaponData.id);
        ArsenalShowWeapon.ShowWeapons(list);
        // Passes the row's own weapon, so the ids always match and the row is redrawn.
        newWeaponInfo(mCurWeaponData);
    }
    private void showBuyWinEx( GameObject obj)
    {
        if (mCurWeaponData.buyFlag)
        {
            EventManager.GetInstance().dispath(EventKey.OpenShopBuyWin, mCurWeaponData,1);
        }
    }

    private void newWeaponInfo(object e, int state = 0)
    {
        WeaponData tmpData = e as WeaponData;
        if (tmpData.id == mCurWeaponData.id)
        {
            refreshUI(tmpData);
        }
    }

    public void refreshUI(WeaponData data)
    {
        mCurWeaponData = data;
        Name.text = data.name;
        PowAdd.text = data.powGain.ToString();
		// Price is optional because some row templates have no Price child.
		if (price != null) {
			price.text = data.price.ToString ();
		}
        icon.spriteName = data.id.ToString();
        Apt.spriteName = WeaponUnion.GetAptName(data.gunAptitude, true);
        if (mCurWeaponData.isBroken)
        {
            // Weapons with isBroken use the icon sprite with suffix "b".
            icon.spriteName = data.id + "b";
        }
        // Bought state then adjusts the coin, buy button, price text and background.
        SetBuyFlag(data.buyFlag);

    }
    private void SetBuyFlag(bool state)
    {
        // buyFlag true means bought: the coin and buy button are hidden and the price text
        // cleared.
        Transform moneyIcon = this.transform.Find("coin");
        if (moneyIcon != null)
        {
            moneyIcon.gameObject.SetActive(!state);
        }
        mBuyBtn.SetActive(!state);
        
        if (state && price != null)
        {
            price.text = string.Empty;
        }
        mBg.spriteName = state ? "weaponbuybg" : "weaponnormalbg";
        // Show weapons always use their own background, whatever the bought state.
        if (mCurWeaponData.isShowWeapon)
        {
            mBg.spriteName = "showweaponbg";
        }
        mArrow.gameObject.SetActive(false);
        if (!mCurWeaponData.isShowWeapon)
        {
            // Only non-show rows move the power label: y -34.11 when bought, -39.42 when not.
            PowAdd.transform.localPosition = state ? new Vector3(-106.14f, -34.11f, 0f) : new Vector3(-106.14f, -39.42f, 0f);
        }
    }
}
