/*
 * Shows a modal telling the player an item is short. For the coin and energy ids it swaps the
 * confirm button for a buy button and picks a price tier from the parallel static arrays. Awake
 * must run before ShowProp, because ShowProp uses the child views Awake caches. ShowProp stores
 * the tier in mCurIndex. On OK, PayRMB reads that tier to buy the matching product, then the
 * dialog closes and the caller's ok callback runs.
 */
using UnityEngine;

public class ComDialogWin : MonoBehaviour
{

    UIEventListener.VoidDelegate onCancel;
    UIEventListener.VoidDelegate onOk;

    GameObject OKBtn;
    GameObject CancelBtn;
    GameObject BuyBtn;
    UILabel Title;

    PropData m_PropData;

    /// <summary>
    /// Tier index into the parallel price arrays. It is written by ShowProp only for coin or
    /// energy, and otherwise keeps its previous value.
    /// </summary>
    int mCurIndex = 0;

    GameObject mNotEnoughView;
    UILabel IfBuy;
    UILabel NotEnough;
    PropUnion mPropUnion;
    GameObject mViewObj;

    TweenScale mTweenScale;

    //金币（4个），能量（4个）价格和可获取数量
    public static int[] coinPrice = new int[] { 60000, 110000, 180000, 400000 };
    /// <summary>
    /// Parallel to coinPrice: entry i is the cash price shown for coinPrice[i] coins, so index 2
    /// reads 15 for 180000.
    /// </summary>
    public static int[] graphPriceId = new int[] { 6, 10, 15, 30 };

    public static int[] energyPrice = new int[] { 6000, 11000, 18000, 40000 };
    /// <summary>
    /// Parallel to energyPrice in the same way, so index 3 reads 30 for 40000 energy.
    /// </summary>
    public static int[] energyPriceId = new int[] { 6, 10, 15, 30 };
    // 金币、能量购买界面用的名字
    public static int[] moneyArr { get { return coinPrice; } set { coinPrice = value; } }

    /// <summary>
    /// Looks up children by fixed names under "View". If any name is missing, the following
    /// GetComponent or gameObject access throws, and the dialog is left half-wired.
    /// </summary>
    public void Awake()
    {
        mViewObj = transform.Find("View").gameObject;
        mTweenScale = mViewObj.GetComponent<TweenScale>();
        BuyBtn = mViewObj.transform.Find("BuyBtn").gameObject;
        UIEventListener.Get(BuyBtn).onClick = OnBtnOkClick;
        OKBtn = mViewObj.transform.Find("ConformBtn").gameObject;
        UIEventListener.Get(OKBtn).onClick = OnBtnOkClick;
        CancelBtn = mViewObj.transform.Find("CancelBtn").gameObject;
        UIEventListener.Get(CancelBtn).onClick = OnBtnCancelClick;
        Title = mViewObj.transform.Find("Title").GetComponent<UILabel>();

        mNotEnoughView = mViewObj.transform.Find("NotEnoughView").gameObject;
        IfBuy = mNotEnoughView.transform.Find("IfBuy").GetComponent<UILabel>();
        NotEnough = mNotEnoughView.transform.Find("NotEnough").GetComponent<UILabel>();

        mPropUnion = mNotEnoughView.transform.Find("PropUnion").gameObject.AddComponent<PropUnion>();
    }


    public void ShowProp(PropData prop, UIEventListener.VoidDelegate ok, UIEventListener.VoidDelegate cancel)
    {
        // A zero duration makes PlayForward jump straight to the final scale, with no visible
        // pop-in.
        mTweenScale.duration = 0f;
        mTweenScale.PlayForward();
        m_PropData = prop;
        this.gameObject.SetActive(true);
        mNotEnoughView.SetActive(true);
        string title = "材料不足";
        string ifbuy = "去黄金爆破获取它吧！";
        // These defaults are what every item other than coin and energy shows.
        string cost = m_PropData.name + "不足，无法操作";

        BuyBtn.SetActive(false);
        OKBtn.SetActive(true);
        if (prop.id == 10201)//金币
        {

            BuyBtn.SetActive(true);
            OKBtn.SetActive(false);
            // The item's num is treated as the shortfall and decides which tier to offer.
            mCurIndex = HandleCurIndex(m_PropData.num);
            title = "金币不足";
            int rmbPrice = graphPriceId[mCurIndex];//换算的人民币价格
            int num = coinPrice[mCurIndex];//需要购买金币数量
            ifbuy = "是否花费" + rmbPrice + "元购买" + num + "金币？";
            // With a nonzero price, the message is split so the cost sentence goes to the
            // NotEnough label and the amount to IfBuy.
            if (m_PropData.price != 0)//血钻价格
            {
                cost = "是否花费" + rmbPrice + "元";
                ifbuy = " 购买" + num + "金币？";
                title = num + "金币";
            }


        }

        if (prop.id == 10202)//能量
        {

            BuyBtn.SetActive(true);
            OKBtn.SetActive(false);
            mCurIndex = HandleCurIndex(m_PropData.num);
            title = "能量不足";
            int rmbPrice = energyPriceId[mCurIndex];
            int num = energyPrice[mCurIndex];
            ifbuy = "是否花费" + rmbPrice + "元购买" + num + "能量值？";
            if (m_PropData.price != 0)//血钻价格
            {
                cost = "是否花费" + rmbPrice + "元";
                ifbuy = " 购买" + num + "能量值？";
                title = num + "能量值";
            }
        }
        Title.text = title;
        IfBuy.text = ifbuy;
        NotEnough.text = cost;
        mPropUnion.refreshUI(prop);
        onCancel = cancel;
        onOk = ok;

    }

    void HandCoinAndEnergy()
    {
    }
    void OnBtnOkClick(GameObject go)
    {

        // Payment is started before Close and the ok callback, so onOk runs after the purchase
        // request is made.
        if (m_PropData.id == (int)BuyType.coin || m_PropData.id == (int)BuyType.energy) PayRMB(null);
        Close();

        if (onOk != null)
        {            
            onOk(go);
        }
    }

    void OnBtnCancelClick(GameObject go)
    {
        Close();

        if (onCancel != null)
        {
            onCancel(go);
        }
    }

    void Close()
    {
        this.gameObject.SetActive(false);
        AudioManger.checkAudioState = false;

        // The close sound plays only when an audio manager instance exists. It is attached to the
        // first UIRoot.
        if (AudioManger.audioMger != null)
            AudioManger.audioMger.PlayGeneAudio(UIRoot.list[0].gameObject, AudioCfg.UISound.close, false);

    }
    //处理现在档位
    int HandleCurIndex(int num)
    {
        // Returns the first tier whose amount covers num. For example, 150000 coins gives index 2
        // (180000), while a num above 400000 or an item that is neither coin nor energy falls
        // through to 0.
        if (m_PropData.id == (int)BuyType.coin)
        {
            for (int i = 0; i < coinPrice.Length; i++)
            {
                if (coinPrice[i] >= num)
                {
                    return i;
                }
            }
        }
        if (m_PropData.id == (int)BuyType.energy)
        {
            for (int i = 0; i < energyPrice.Length; i++)
            {
                if (energyPrice[i] >= num)
                {
                    return i;
                }
            }
        }

        return 0;
    }
    void PayRMB(GameObject container)
    {
        bool isCoin = m_PropData.id == (int)BuyType.coin && true;
        bool isEnergy = m_PropData.id == (int)BuyType.energy && true;
        
        // Tiers 0 to 3 map to the four coin or energy products. Any other index buys nothing.
        switch (mCurIndex)
        {
            case 0:
                if (isCoin) MM.Buy(MM.COIN_2);
                if (isEnergy)  MM.Buy(MM.ENG_1);
                break;
            case 1:
                if (isCoin) MM.Buy(MM.COIN_4);
                if (isEnergy) MM.Buy(MM.ENG_2);
                break;
            case 2:
                if (isCoin) MM.Buy(MM.COIN_6);
                if (isEnergy) MM.Buy(MM.ENG_3);
                break;
            case 3:
                if (isCoin) MM.Buy(MM.COIN_8);
                if(isEnergy) MM.Buy(MM.ENG_4);
                break;
        }
    }



}
