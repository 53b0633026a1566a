/*
 * Shows the rewards of a lucky draw in a popup. On the ShowBoomAward event it records the draw
 * type and updates the again button's cost. After a delay scheduled through PlanTool, it lays out
 * either one reward card or a shuffled grid of ten. The "Union" child is both the single-reward
 * card and the template cloned into the scroll view the first time ten rewards arrive, and later
 * ten-reward shows reuse those clones. Confirm runs a guide check and hides the popup, while again
 * sends the stored draw type back through LuckyBagAgain.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopBoomPop : MonoBehaviour
{
    #region  私有变量.
    private GameObject _left;
    private GameObject _right;
    private UIScrollView _scrollView;
    private GameObject _propUnion;
    /// <summary>
    /// Draw type received with the award event; RefreshPriceShow reads it and ClickAgainBtn sends
    /// it back out.
    /// </summary>
    private int _type;
    private GameObject _otherGo;
    private GameObject _confGo;
    #endregion

    #region 构造函数.
    public ShopBoomPop()
    {
    }
    #endregion

    #region  响应函数
    private void Awake()
    {
        _confGo = transform.Find("ConfirmBtn").gameObject;
        UIEventListener.Get(_confGo).onClick = ClickeConfirmBtn;

        _otherGo = transform.Find("AgainBtn").gameObject;
        UIEventListener.Get(_otherGo).onClick = ClickAgainBtn;

        _left = transform.Find("LeftArraw").gameObject;
        _right = transform.Find("RightArraw").gameObject;

        // Hidden at start because it serves both as the single-reward card and as the clone
        // template for the ten-reward grid.
        _propUnion = transform.Find("Union").gameObject;
        _propUnion.SetActive(false);
        _scrollView = transform.Find("Scroll").GetComponent<UIScrollView>();

        // Registered here and removed in OnDestroy, so the listener lives exactly as long as this
        // component.
        EventManager.GetInstance().addEvent(EventKey.ShowBoomAward, ShowAwardList);
    }

    private void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.ShowBoomAward, ShowAwardList);
    }

    /// <summary>
    /// Makes the popup visible but hides both reward layouts, so afterwards only the one chosen by
    /// RealShowAwardList is shown.
    /// </summary>
    public void RestUI()
    {
        this.gameObject.SetActive(true);
        _propUnion.SetActive(false);
        _scrollView.gameObject.SetActive(false);
    }

    private void ShowAwardList(object dataObj,int num)
    {
        gameObject.SetActive(true);
        _type = num;
        // Only the reward layout is deferred through PlanTool; the price label and guide check
        // below run immediately.
        PlanTool.Instance.AddFrameTask("waittoshowaward", 2, RealShowAwardList, dataObj, 1);
        RefreshPriceShow(_type);
        GuiderClosePop();
    }

    private void RefreshPriceShow(int luckyType)
    {
        var energyIcon_Go = _otherGo.transform.Find("energy").gameObject;
        var coinIcon_Go = _otherGo.transform.Find("money").gameObject;
        var mLab = _otherGo.transform.Find("Num").GetComponent<UILabel>();
        // Types 1 and 2 show the coin icon with the single or multi lucky cost, and 3 and 4 show
        // the energy icon with the single or multi CaiKuang cost. Any other value leaves the
        // button as it was.
        switch (luckyType)
        {
            case 1: //Silver
                energyIcon_Go.SetActive(false);
                coinIcon_Go.SetActive(true);
                mLab.text = UI_Lottery.OneLucky.ToString();
                break;
            case 2: //Silver multi
                energyIcon_Go.SetActive(false);
                coinIcon_Go.SetActive(true);
                mLab.text = UI_Lottery.MultiLucky.ToString();
                break;
			case 3: //caiKuang cost energy
				energyIcon_Go.SetActive(true);
				coinIcon_Go.SetActive(false);
				mLab.text = UI_Lottery.Single_CaiKuang_Energy.ToString();
				break;
			case 4: //caiKuang cost energy
				energyIcon_Go.SetActive(true);
				coinIcon_Go.SetActive(false);
				mLab.text = UI_Lottery.Multi_CaiKuang_Energy.ToString();
				break;
            default:
                break;
        }
    }

    private void RealShowAwardList(object dataObj)
    {
        RestUI();

        // Only a list of exactly ten entries goes to the grid; a list of any other size falls
        // through and, not being a PropData, shows nothing.
        if (dataObj is List<PropData>)
        {
            List<PropData> propList = dataObj as List<PropData>;
            if (propList != null && propList.Count == 10)
            {
                ShowTenAward(propList);
                return;
            }
        }

        // A null or unrecognized payload matches neither check, leaving both layouts hidden after
        // RestUI.
        if (dataObj is PropData)
        {
            PropData prop = dataObj as PropData;
            ShowOneAward(prop);
        }
    }

    public void ShowOneAward(PropData prop)
    {
        _propUnion.SetActive(true);
        // Reuses the PropUnion already on the card, adding one only on first use.
        PropUnion union = _propUnion.GetComponent<PropUnion>();
        if (union == null)
        {
            union = _propUnion.AddComponent<PropUnion>();
        }
        union.refreshUI(prop);
    }

    public void ShowTenAward(List<PropData> propList)

    {
        _scrollView.gameObject.SetActive(true);
        if (propList.Count != 10)
        {
            Debug.LogError("shopboompop showtemaward : num is " + propList.Count + " != 10");
            return;
        }

        // Shuffles before binding, so the ten rewards appear in a random order rather than in the
        // order received.
        SortData(propList);
        AdjustUnionNum();

        // Binds the first ten children of the scroll view in sorted order; AdjustUnionNum creates
        // ten children only when the scroll view was empty.
        for (int i = 0; i < 10; i++)
        {
            GameObject obj = _scrollView.transform.GetChild(i).gameObject;
            PropUnion union = obj.GetComponent<PropUnion>();
            if (union == null)
            {
                union = obj.AddComponent<PropUnion>();
            }
            union.refreshUI(propList[i]);
        }
    }

    /// <summary>
    /// Gives each entry a random weight from 1 to 9999 (the int overload of Random.Range excludes
    /// the maximum) and sorts by it, which amounts to a shuffle. Equal weights can occur and
    /// compare as equal.
    /// </summary>
    private void SortData(List<PropData> propList)
    {
        for (int i = 0; i < propList.Count; i++)
        {
            propList[i].weight = UnityEngine.Random.Range(1, 10000);
        }
        propList.Sort(CompareData);
    }

    /// <summary>
    /// Orders by weight descending: weights 7000 and 300 return -1, putting the 7000 entry first.
    /// </summary>
    private int CompareData(PropData dataA, PropData dataB)

    {
        if (dataA.weight > dataB.weight)
        {
            return -1;
        }

        if (dataA.weight < dataB.weight)
        {
            return 1;
        }

        return 0;
    }

    private void AdjustUnionNum()

    {
        // Clones are created only once; every later ten-reward show repositions the same ten
        // objects.
        if (_scrollView.transform.childCount == 0)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject unionObj = NGUITools.AddChild(_scrollView.gameObject, _propUnion);
                unionObj.SetActive(true);
            }
        }

        UIGrid grid = _scrollView.transform.GetComponent<UIGrid>();
        grid.Reposition();
        _scrollView.ResetPosition();
    }

    private void ClickeConfirmBtn(GameObject go)
    {
        // The guide check runs before the popup is hidden.
        CheckBoom();
        CloseUI();
    }

    private void ClickAgainBtn(GameObject go)
    {
        EventManager.GetInstance().dispath(EventKey.LuckyBagAgain, null, _type);
        CloseUI();
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
    #endregion

    #region 检查引导
    private void CheckBoom()
    {
        // When GuiderManager.StepCheck(62, 1, 1) passes, confirming also raises LuckyBagCaiKuang.
        if (GuiderManager.StepCheck(62, 1, 1))
            EventManager.GetInstance().dispath(EventKey.LuckyBagCaiKuang, null, 0);
    }
    private void GuiderClosePop()
    {
        // Runs each time the award event arrives; when GuiderManager.StepCheck(61, 1, 1) passes,
        // the confirm button is handed to GuiderManager.CheckGuidClone.
        if(GuiderManager.StepCheck(61, 1, 1))
            GuiderManager.CheckGuidClone(61, _confGo, false, null, true);
    }
    #endregion
}
