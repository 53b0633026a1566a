/*
 * Drives the weapon shop: two scroll panels, one for weapons on sale and one for show weapons,
 * filled from PlayerWeaponDataManager with rows reused or cloned as needed. Arrow clicks or row
 * drags slide both panels with tweens, and the arrows are swapped after a short delay. Row clicks
 * arrive as events that open the shared buy window, and closing that window redraws the sale rows
 * from current player data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 武器系统
/// </summary>
public class ShopWeapon : MonoBehaviour
{
    // win 上武器列表
    private List<WeaponData> mSellWeapons = null;
    // NoSell上的列表
    private List<WeaponData> mShopShowWeapons = null;

    // 显示买武器win面板
	private ShopWeaponBuyWin mBuyWin;
    private GameObject mLeftArrow;
    private GameObject mRightArrow;
    // win 的滚动列表
    private GameObject mRegisterScroll;
    // noSell的滚动列表
    private GameObject mShowWeaponScroll;
    // WeaponUnion预设
    private GameObject mWeaponUnionPrefab;
    // showWeapon预设
    private GameObject mShowWeaponUnionPrefab;

    public void Awake()
    {
      
        // The window is made active just while AddComponent runs so ShopWeaponBuyWin's Awake runs
        // at once and finds its children, then it is hidden again.
        GameObject t = transform.Find("BuyWin").gameObject;
        t.SetActive(true);
        mBuyWin = t.AddComponent<ShopWeaponBuyWin>(); // 武器购买win
        t.SetActive(false);
        mLeftArrow = transform.Find("LeftArrow").gameObject;
        UIEventListener.Get(mLeftArrow).onClick = ShowLeftWin;

        mRightArrow = transform.Find("RightArrow").gameObject;
        UIEventListener.Get(mRightArrow).onClick = ShowRightWin;

        mRegisterScroll = transform.Find("SellScroll").gameObject;
        mShowWeaponScroll = transform.Find("NoSellScroll").gameObject;
        // Both row templates are hidden so they act only as templates for cloning.
        mWeaponUnionPrefab = transform.Find("Union").gameObject;
		mWeaponUnionPrefab.SetActive (false);
        mShowWeaponUnionPrefab = transform.Find("UnionShow").gameObject;
        mShowWeaponUnionPrefab.SetActive(false);

        // These handlers are removed in OnDestroy so the event manager stops calling into a
        // destroyed shop.
        EventManager.GetInstance().addEvent(EventKey.OpenShopBuyWin, showBuyWeaponWin);
        EventManager.GetInstance().addEvent(EventKey.CloseShopBuyWin, closeBuyWeaponWin);
        EventManager.GetInstance().addEvent(EventKey.MoveShopWeapons,EventMoveShopWeapons);
    }
    private void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.OpenShopBuyWin, showBuyWeaponWin);
        EventManager.GetInstance().removeEvent(EventKey.CloseShopBuyWin, closeBuyWeaponWin);
        EventManager.GetInstance().removeEvent(EventKey.MoveShopWeapons, EventMoveShopWeapons);
    }
    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="index"></param>
    public void refreshUI(int index = 0)
    {
        // Lists are fetched again on every refresh, and the panels go back to their start position
        // with the right arrow showing.
        mSellWeapons = PlayerWeaponDataManager.GetInstance().GetSellWeapons();
        mShopShowWeapons = PlayerWeaponDataManager.GetInstance().GetShopShowWeapons();
        RefreshWeaponList(mRegisterScroll, mSellWeapons);
        RefreshWeaponList(mShowWeaponScroll,mShopShowWeapons, true);
        ResetWinPos();
    }
    /// <summary>
    /// 刷新list
    /// </summary>
    /// <param name="ui"></param>
    /// <param name="list"></param>
    /// <param name="ifShowWeapon"></param>
    private void RefreshWeaponList(GameObject ui, List<WeaponData> list ,bool ifShowWeapon = false)
    {
        // AdjustUnion runs first so the scroll has at least list.Count children for GetChild(i).
        UIScrollView winScroll = ui.transform.Find("Scroll").GetComponent<UIScrollView>();
        AdjustUnion(winScroll, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            RefreshUnion(i, winScroll.transform.GetChild(i).gameObject, list[i],ifShowWeapon);
        }
    }
    /// <summary>
    /// Hides surplus children past max_index, clones a template for each missing row, then
    /// activates the first max_index rows. Example: 5 children and 3 items gives sub 2, so children
    /// 3 and 4 are hidden; 2 children and 5 items gives sub -3, so three clones are added. The
    /// show-weapon template is used only when the scroll sits under the show panel.
    /// </summary>
    public void AdjustUnion(UIScrollView scroll, int max_index)
    {
        int sub = scroll.transform.childCount - max_index;
        if (sub > 0)
        {
            for (int i = max_index; i < max_index + sub; i++)
            {
                GameObject obj = scroll.transform.GetChild(i).gameObject;
                obj.SetActive(false);
            }
        }
        if (sub < 0)
        {
            for (int i = sub; i < 0; i++)
            {
                GameObject prefab = mWeaponUnionPrefab;
                if (scroll.transform.parent.gameObject.Equals(mShowWeaponScroll))
                {
                    prefab = mShowWeaponUnionPrefab;
                }
                GameObject obj = NGUITools.AddChild(scroll.gameObject, prefab);
                obj.SetActive(true);
            }
        }
        for (int i = 0; i < max_index; i++)
        {
            GameObject obj = scroll.transform.GetChild(i).gameObject;
            obj.SetActive(true);
        }
        UIGrid grid = scroll.transform.GetComponent<UIGrid>();
        // The grid is repositioned and the scroll reset after rows change, so layout matches the
        // new count.
        grid.Reposition();
        scroll.ResetPosition();
    }
    /// <summary>
    /// 刷新一个union
    /// </summary>
    /// <param name="ui"></param>
    /// <param name="data"></param>
    public void RefreshUnion(int index, GameObject ui, WeaponData data, bool ifShowWeapon = false)
    {
        // The row script is added on first use, so template clones need not carry it.
        ShopWeaponUnion union = ui.GetComponent<ShopWeaponUnion>();
        if (union == null)
        {
            union = ui.AddComponent<ShopWeaponUnion>();
        }
        // The bounds check uses the list chosen by ifShowWeapon, which must be the list the rows
        // were built from.
        if (index >= 0 && index < (ifShowWeapon ? mShopShowWeapons : mSellWeapons).Count)
        {
            union.refreshUI(data);
        }
    }
    /// <summary>
    /// 展示购买界面
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="state"></param>
    private void showBuyWeaponWin(object obj, int state = 0)
    {
        WeaponData data = obj as WeaponData;

        mBuyWin.gameObject.SetActive(true);
        
        // A nonzero state opens the window in equip mode instead of buy mode.
        bool ifHide = state != 0;
        mBuyWin.refresUI(data, ifHide);
    }
    private void closeBuyWeaponWin(object obj, int state = 0)
    {
        // Only the sale rows are redrawn; each row's weapon is looked up again by id, and rows
        // whose weapon the player does not own keep their old data.
        GameObject registerScroll = mRegisterScroll.transform.Find("Scroll").gameObject;
        for (int i = 0; i < registerScroll.transform.childCount; i++)
        {
            GameObject ui = registerScroll.transform.GetChild(i).gameObject;
            ShopWeaponUnion union = ui.GetComponent<ShopWeaponUnion>();
            if (union == null)
            {
                continue;
            }
            WeaponData data = PlayerWeaponDataManager.GetInstance().getWeaponById(union.mCurWeaponData.id);
            if (data != null)
            {
                union.refreshUI(data);
            }
        }
    }

    private void ShowRightWin(GameObject obj)
    {
        // 动画 移动
        TweenPosition tween = mRegisterScroll.GetComponent<TweenPosition>();
        // The tweens restart from 0 and play forward, so a second click while moving snaps them
        // back to the start first.
        tween.tweenFactor = 0f;
        tween.PlayForward();
        TweenPosition tween2 = mShowWeaponScroll.GetComponent<TweenPosition>();
        tween2.tweenFactor = 0f;
        tween2.PlayForward();

        // The clicked arrow is hidden at once, and HandleLeftRightBtn shows an arrow again after
        // 0.5 seconds.
        obj.SetActive(false);
    
        PlanTool.Instance.AddTimeTask("showorhideshopweaponbut", 0.5f, HandleLeftRightBtn, 0, 1);
        
    }
    private void ShowLeftWin(GameObject obj)
    {
        // 动画 移动
        TweenPosition tween = mRegisterScroll.GetComponent<TweenPosition>();
        // Mirror of ShowRightWin: both tweens start from 1 and play in reverse.
        tween.tweenFactor = 1f;
        tween.PlayReverse();
        TweenPosition tween2 = mShowWeaponScroll.GetComponent<TweenPosition>();
        tween2.tweenFactor = 1f;
        tween2.PlayReverse();

        obj.SetActive(false);
    
        PlanTool.Instance.AddTimeTask("showorhideshopweaponbut", 0.5f, HandleLeftRightBtn, 1, 1);
    }
    private void EventMoveShopWeapons(object id,int state)
    {
        // A drag to the left (state 0) acts like the right arrow, and a drag to the right like the
        // left arrow, but only while that arrow is visible, so a drag during the move is ignored.
        if (state == 0 && mRightArrow.activeSelf)
        {
            ShowRightWin(mRightArrow);
        }
        if (state == 1 && mLeftArrow.activeSelf)
        {
            ShowLeftWin(mLeftArrow);
        }
    }
    private void ResetWinPos()
    {
        TweenPosition tween = mRegisterScroll.GetComponent<TweenPosition>();
        // Sets each panel to its tween's from value, the position ShowRightWin starts from.
        mRegisterScroll.transform.localPosition = tween.from;
        TweenPosition tween2 = mShowWeaponScroll.GetComponent<TweenPosition>();
        mShowWeaponScroll.transform.localPosition = tween2.from;
        mLeftArrow.SetActive(false);
        mRightArrow.SetActive(true);
    }

    /// <summary>
    /// 处理左右移动按钮的显示
    /// </summary>
    /// <param name="e"></param>
    private void HandleLeftRightBtn(object e)
    {
        // State 1 shows only the right arrow; any other value shows only the left.
        int state = (int) e;
        bool showRight = (state == 1) && true;
        mRightArrow.SetActive(showRight);
        mLeftArrow.SetActive(!showRight);
    }
}
