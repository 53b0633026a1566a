/*
 * Runs a shop for three consumables. Start looks up the buy buttons and count labels and wires
 * each button to its buy handler. Each purchase spends pearls on a fixed bundle and adds it to the
 * matching Charge counter, while Update redraws all three counts every frame. When pearls fall
 * short, NeedMoney opens a prop dialog carrying the missing amount.
 */
using UnityEngine;

public class UI_WujinPre : MonoBehaviour
{

    GameObject rpgBuy = null;
    GameObject shouleiBuy = null;
    GameObject yiliaoBuy = null;
    GameObject specialPropBuy = null;

    UILabel rpgNowNum = null;
    UILabel shouleiNowNum = null;
    UILabel yiliaoNowNum = null;

    // Use this for initialization
    void Start()
    {
        FindObj();
        AddEvent();
    }

    void Update()
    {
        ShowUI();
    }

    void FindObj()
    {
        rpgBuy = transform.Find("WujinProp/WujinRPG/buy").gameObject;
        shouleiBuy = transform.Find("WujinProp/WujinShoulei/buy").gameObject;
        yiliaoBuy = transform.Find("WujinProp/WujinYiliao/buy").gameObject;
        specialPropBuy = transform.Find("WujinProp/WujinTiaoguan/buy").gameObject;

        rpgNowNum = transform.Find("WujinProp/WujinRPG/nowNum").GetComponent<UILabel>();
        shouleiNowNum = transform.Find("WujinProp/WujinShoulei/nowNum").GetComponent<UILabel>();
        yiliaoNowNum = transform.Find("WujinProp/WujinYiliao/nowNum").GetComponent<UILabel>();
    }

    void AddEvent()
    {
        UIEventListener.Get(shouleiBuy).onClick = BuyShoulei;
        UIEventListener.Get(rpgBuy).onClick = BuyRPG;
        UIEventListener.Get(yiliaoBuy).onClick = BuyYiliao;
        UIEventListener.Get(specialPropBuy).onClick = BuySpecialProp;
    }

    void ShowUI()
    {
        rpgNowNum.text = Charge.wujinRpg + string.Empty;
        shouleiNowNum.text = Charge.wujinShoulei + string.Empty;
        yiliaoNowNum.text = Charge.wujinYiliao + string.Empty;
    }

    void BuyShoulei(GameObject go)
    {
        PropCfgData a = PropManager.GetInstance().GetCfg(10502);
        // Buys a bundle of three at the configured price: a cost of 20 needs 60 pearls and adds 3.
        if (Charge.pearl >= a.cost * 3)
        {
            Charge.pearl -= (a.cost * 3);
            Charge.wujinShoulei += 3;
            Helper.ToastShow("购买成功");
        }
        else
        {
            // Passes the shortfall on: 45 pearls against a price of 60 gives 15.
            NeedMoney(a.cost * 3 - Charge.pearl);
        }

    }

    void BuyRPG(GameObject go)
    {
        PropCfgData a = PropManager.GetInstance().GetCfg(10503);
        if (Charge.pearl >= a.cost * 5)
        {
            Charge.pearl -= (a.cost * 5);
            Charge.wujinRpg += 5;
            Helper.ToastShow("购买成功");
        }
        else
        {
            NeedMoney(a.cost * 5 - Charge.pearl);
        }
    }

    void BuyYiliao(GameObject go)
    {
        // The price comes from PropData.prices[2] rather than the prop config, and a bundle is
        // two.
        if (Charge.pearl >= PropData.prices[2] * 2)
        {
            Charge.pearl -= PropData.prices[2] * 2;
            Charge.wujinYiliao += 2;
            Helper.ToastShow("购买成功");
        }
        else
        {
            NeedMoney(PropData.prices[2] * 2 - Charge.pearl);
        }
    }

    void BuySpecialProp(GameObject go)
    {
        // Only shows a toast; nothing is bought.
        Helper.ToastShow("敬请期待!!");


    }

    void NeedMoney(int value)
    {
        // The shortfall becomes the amount of a PropData built with id 10201, which is shown
        // through the shared dialog.
        PropData pd = new PropData(10201, value);
        ComDialog.GetInstance().ShowProp(pd, null, null);
    }
}
