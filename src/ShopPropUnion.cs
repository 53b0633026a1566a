/*
 * Shows one shop prop and buys it with gold or diamonds depending on its config type. refreshUI
 * must run before a click, because the buy handler reads the prop it stored there.
 */
using UnityEngine;

/// <summary>
/// 商店道具显示
/// </summary>
public class ShopPropUnion : MonoBehaviour {
    private PropUnion mPropUnion;
    private PropData mPropData;
    private void Awake()
    {
        // The shared PropUnion does the drawing; this component only adds the buy logic.
        mPropUnion = gameObject.AddComponent<PropUnion>();
        GameObject btn = transform.Find("BuyBtn").gameObject;
        UIEventListener.Get(btn).onClick = BuyThisProp;
    }
    /// <summary>
    /// 更新界面
    /// </summary>
    /// <param name="tmpData"></param>
    public void refreshUI(PropData tmpData)
    {
        mPropData = tmpData;
        mPropUnion.refreshUI(tmpData);
    }
    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="obj"></param>
    private void BuyThisProp(GameObject obj)
    {
        PropCfgData cfgData = PropManager.GetInstance().GetCfg(mPropData.id);
        if (cfgData == null)
        {
            return;
        }
        // Type 1 pays in gold, type 2 in diamonds. When the balance is short, a PropData of id
        // 10201 or 10202 is shown holding the missing amount, e.g. price 500 and gold 320 shows
        // 180.
        if (cfgData.type == 1)
        {
            if (Charge.Gold < mPropData.price)
            {
                PropData PropData = new PropData(10201, mPropData.price - Charge.Gold);
                ComDialog.GetInstance().ShowProp(PropData,null,null);
                return;
            }
            Charge.Gold -= mPropData.price;
            // Money is deducted before the prop is added, and the row is redrawn afterwards.
            mPropData.AddToPlayer();
            Helper.ToastShow("购买成功");
            mPropUnion.refreshUI(mPropData);
        }
        else if (cfgData.type == 2)
        {
            if (Charge.Diamond < mPropData.price)
            {
                PropData propData = new PropData(10202, mPropData.price - Charge.Diamond);
                ComDialog.GetInstance().ShowProp(propData, null, null);
                return;
            }
            Charge.Diamond -= mPropData.price;
            mPropData.AddToPlayer();
            Helper.ToastShow("购买成功");
            mPropUnion.refreshUI(mPropData);
        }
        else
        {
            Helper.ToastShow("货币类型不对");
            return;
        }
    }
}
