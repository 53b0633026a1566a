/*
 * Prop tab that lists three fixed items, each a bundle of five, and lays them out through the base
 * class's rows, binding each row in refreshUnion.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店  道具 用的下拉界面
/// </summary>
public class ShopProp : ShopContentBase
{
    #region  私有变量.
    private List<PropData> _list;
    #endregion

    #region 构造函数.
    public ShopProp()
    {
    }
    public static string POPSHOP_PROP_SHOWBUYWIN_EVENT = "openbuypropwinevent";
    public static string POPSHOP_PROP_CLOSEBUYWIN_EVENT = "closebuypropwinevent";
    #endregion

    #region  响应函数
    public override void Awake()
    {
        base.Awake();

        // Registered here and removed in OnDestroy, so the listener lives exactly as long as this
        // component.
        EventManager.GetInstance().addEvent(POPSHOP_PROP_CLOSEBUYWIN_EVENT, closeBuyPropWin);
    }

    private void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(POPSHOP_PROP_CLOSEBUYWIN_EVENT, closeBuyPropWin);
    }

    /// <summary>
    /// 生成3个道具;
    /// </summary>
    List<PropData> generatePropList()
    {
        var tList = new List<PropData >();

        var m1 = new PropData();
        m1.id = 10501;
        m1.num = 5;
        // 999 is kept only when PropManager has no config for the id; otherwise the price is the
        // unit silver price times five, so 30 per piece gives 150.
        m1.price = 999;
        var c1 = PropManager.GetInstance().GetCfg(m1.id);
        if (c1 != null)
        {
            m1.price = c1.price_silver * m1.num;
        }
        tList.Add(m1);

        var m2 = new PropData();
        m2.id = 10502;
        m2.num = 5;
        m2.price = 999;

        var c2 = PropManager.GetInstance().GetCfg(m2.id);
        if (c2 != null)
        {
            m2.price = c2.price_silver * m2.num;
        }
        tList.Add(m2);

        var m3 = new PropData();
        m3.id = 10503;
        m3.num = 5;
        m3.price = 999;

        var c3 = PropManager.GetInstance().GetCfg(m3.id);
        if (c3 != null)
        {
            m3.price = c3.price_silver * m3.num;
        }
        tList.Add(m3);

        return tList;
    }

    public override void refreshUI(int num = 0)
    {
        // num is ignored; the row count always matches the generated list.
        _list = generatePropList();

        base.refreshUI(_list.Count);

        if (_buyWinPrefab != null)
        {
            _buyWinPrefab.SetActive(false);
        }
    }

    public override void refreshUnion(int index,GameObject unionObj)
    {
        ShopPropUnion union = unionObj.GetComponent<ShopPropUnion>();
        if (union == null)
        {
            union = unionObj.AddComponent<ShopPropUnion>();
        }
        // Guards the index because refreshData passes every child, including rows beyond the list.
        if (index >= 0 && index < _list.Count)
        {
            union.refreshUI(_list[index]);
        }
    }

    void closeBuyPropWin(object data, int num = 0)
    {
    }
    #endregion
}
