/*
 * Base for the shop tabs that list rows in an NGUI scroll view, cloned from a hidden "Union"
 * template. The first refreshUI call clones one row per entry and binds each one as it is made.
 * Later calls resize the visible set with adjustUnion and then rebind every child through
 * refreshData. Subclasses supply row content by overriding refreshUnion, and may use the optional
 * "BuyWin" child found in Awake.
 */
using UnityEngine;

public class ShopContentBase : MonoBehaviour
{
    #region 保护变量.
    protected GameObject _propUnion;
    protected UIScrollView _scrollView;
    protected GameObject _buyWinPrefab;
    #endregion

    #region  响应函数
    public virtual void Awake()
    {
        _propUnion = transform.Find("Union").gameObject;
        _propUnion.SetActive(false);
        _scrollView = transform.Find("Scroll").GetComponent<UIScrollView>();

        Transform tt = this.transform.Find("BuyWin");
        if (tt != null)
        {
            _buyWinPrefab = tt.gameObject;
        }
    }

    public void cloneUnion(int num)
    {
        for (int i = 0; i < num; i++)
        {
            GameObject unionObj = NGUITools.AddChild(_scrollView.gameObject, _propUnion);
            unionObj.SetActive(true);

            refreshUnion(i,unionObj);
        }

        UIGrid grid = _scrollView.transform.GetComponent<UIGrid>();
        grid.Reposition();
        _scrollView.ResetPosition();
    }


    public void adjustUnion(int num)
    {
        // A positive oldnum is the surplus: with 5 children and num 3, oldnum is 2, children 3 and
        // 4 are hidden, and 0 to 2 are shown.
        int oldnum = _scrollView.transform.childCount - num;

        if (oldnum > 0)
        {
            for (int i = num; i < num + oldnum; i++)
            {
                GameObject unionObj = _scrollView.transform.GetChild(i).gameObject;
                unionObj.SetActive(false);
            }
        }
        // When there are fewer children than num, one clone is appended per call.
        if (oldnum < 0)
        {
            GameObject unionObj = NGUITools.AddChild(_scrollView.gameObject, _propUnion);
            unionObj.SetActive(true);      
        }

        for (int i = 0; i < num; i++)
        {
            GameObject unionObj = _scrollView.transform.GetChild(i).gameObject;
            unionObj.SetActive(true);
        }

        UIGrid grid = _scrollView.transform.GetComponent<UIGrid>();
        grid.Reposition();
        _scrollView.ResetPosition();
    }

    public void refreshData()
    {
        // Walks every child, including rows hidden by adjustUnion, so refreshUnion overrides must
        // accept indexes beyond their data.
        int count = _scrollView.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform trans = _scrollView.transform.GetChild(i);
            refreshUnion(i,trans.gameObject);
        }
    }

    public virtual void refreshUnion(int index,GameObject unionObj)
    {
    }

    public virtual void refreshUI(int num = 0)
    {
        // The child count, not a flag, decides between the first build and an update.
        if (_scrollView.transform.childCount == 0)
        {
            cloneUnion(num);
        }
        else
        {
            adjustUnion(num);
            refreshData();
        }
    }
    #endregion
}
