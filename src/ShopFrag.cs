/*
 * Fragment tab: each refresh rebuilds the item list from PropManager's mShopFragList and passes
 * its length to the base class, which binds rows through refreshUnion.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店  碎片 用的下拉界面
/// </summary>
public class ShopFrag : ShopContentBase
{
    #region  私有变量.
    private List<PropData> _list;
    #endregion

    #region 构造函数.
    public ShopFrag()
    {
    }
    #endregion

    #region  响应函数
    public override void Awake()
    {
        base.Awake();
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// 按配置生成碎片道具;
    /// </summary>
    List<PropData> generatePropList()
    {
        var tList = new List<PropData >();

        var cfg = PropManager.GetInstance().mShopFragList;
        for (int i = 0; i < cfg.Count; i++)
        {
            var m3 = new PropData();
            m3.id = cfg[i].id;
            m3.num = cfg[i].count;
            var c = PropManager.GetInstance().GetCfg(m3.id);
            if (c != null)
            {
                // Price is the count times the configured silver unit price, so 3 pieces at 40
                // each cost 120; without a config entry the price is left unset.
                m3.price = m3.num * c.price_silver;
            }
            tList.Add(m3);
        }

        return tList;
    }

    public override void refreshUI(int num = 0)
    {
        _list = generatePropList();

        // The num argument is ignored; the row count always follows the configured list.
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
        // Guards the index because refreshData also passes rows left over from a longer earlier
        // list.
        if (index >= 0 && index < _list.Count)
        {
            union.refreshUI(_list[index]);
        }
    }
    #endregion
}
