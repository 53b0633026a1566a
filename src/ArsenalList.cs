/*
 * Fills and drives the arsenal's scrolling weapon list. refreshUI takes the breakable weapons from
 * PlayerWeaponDataManager for flag 3, or all weapons otherwise, and sorts them with one of three
 * comparers. RefreshWeaponList then binds them to the scroll view's child rows, cloning the hidden
 * template row when there are too few. A row is selected later through a PlanTool frame task, and
 * the selection is announced with KEY_SELECT_WEAPON_DETAIL for ArsenalPanel to show details.
 * mCurSelectWeaponUnion is the state that refreshes, clicks and deferred selection share; the
 * Guider methods search the rows for weapon 1020001 to drive tutorial steps.
 */
using System.Collections.Generic;
using UnityEngine;
public class ArsenalList : MonoBehaviour
{
    private UIScrollView mWeaponScroll;
    private GameObject mModel;
    public List<WeaponData> mWeaponList;
    private List<PropData> mPropList;
    private float mOffsetX = 0;
    public static WeaponData mCurSelectWeapon;
    WeaponUnion mCurSelectWeaponUnion = null;
    public static WeaponData mMouseOverWeapon;
    private Vector3 mMouseMoveOffsetPoint = Vector3.zero;

    /// <summary>
    /// Caches the scroll view and the template row; the template is hidden so only its clones
    /// appear. The two handlers registered here are removed again in OnDestroy.
    /// </summary>
    void Awake()
    {
        mWeaponScroll = transform.Find("WeaponScroll").GetComponent<UIScrollView>();
        mModel = transform.Find("WeaponUnion").gameObject;

        mModel.SetActive(false);
        EventManager.GetInstance().addEvent(EventKey.KEY_CANCLE_SELECT_WEAPON, CancleSelectState);
        EventManager.GetInstance().addEvent(EventKey.ARSENAL_GUIDERWEAPON, GuiderWeaponList);
    }

    void OnDestroy()
    {
        // Cancels these PlanTool tasks by name, along with the event handlers below.
        PlanTool.mInstance.RemoveTask("playsaoguangbtnspecAllTab");
        PlanTool.mInstance.RemoveTask("playsaoguangbtnspecSniperTab");
        PlanTool.mInstance.RemoveTask("playsaoguangbtnspecTujiTab");
        PlanTool.mInstance.RemoveTask("playsaoguangbtnspecSpecTab");
        EventManager.GetInstance().removeEvent(EventKey.KEY_CANCLE_SELECT_WEAPON, CancleSelectState);
        EventManager.GetInstance().removeEvent(EventKey.ARSENAL_GUIDERWEAPON, GuiderWeaponList);
    }

    /// <summary>
    /// Hands off to UI_MainAnim on the 3DCamera object to go to the shop.
    /// </summary>
    void ClickTips(GameObject click)
    {
        var cameraModel = GameObject.Find("3DCamera").transform.GetComponent<UI_MainAnim>();
        cameraModel.BoxGotoShop(null);
    }

    /// <summary>
    /// Order for the default and make views: loadPos 1 first, then 2, then 3; then weapons for
    /// which CanMake(true) holds; then bought before unbought; then ascending id. Example: a at
    /// loadPos 2 and b at loadPos 3 returns -1, so a sorts first and CanMake is never checked.
    /// </summary>
    int CompareWeapon(WeaponData a, WeaponData b)
    {
        if (a.loadPos == 1 && b.loadPos == 2)
        {
            return -1;
        }

        if (a.loadPos == 1 && b.loadPos == 3)
        {
            return -1;
        }

        if (a.loadPos == 2 && b.loadPos == 1)
        {
            return 1;
        }

        if (a.loadPos == 2 && b.loadPos == 3)
        {
            return -1;
        }

        // An unequipped weapon goes after an equipped one, whichever side it is on.
        if (a.loadPos == 3 && b.loadPos != 3)
        {
            return 1;
        }

        if (a.CanMake(true) && (!b.CanMake(true)))
        {
            return -1;
        }

        if ((!a.CanMake(true)) && b.CanMake(true))
        {
            return 1;
        }

        if (a.buyFlag && (!b.buyFlag))
        {
            return -1;
        }

        if ((!a.buyFlag) && b.buyFlag)
        {
            return 1;
        }

        if (a.id > b.id)
        {
            return 1;
        }

        if (a.id < b.id)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Same tiers as CompareWeapon, except that the second key is CanUpStar instead of CanMake;
    /// used for the star and other views.
    /// </summary>
    int CompareWeaponStar(WeaponData a, WeaponData b)
    {
        if (a.loadPos == 1 && b.loadPos == 2)
        {
            return -1;
        }

        if (a.loadPos == 1 && b.loadPos == 3)
        {
            return -1;
        }

        if (a.loadPos == 2 && b.loadPos == 1)
        {
            return 1;
        }

        if (a.loadPos == 2 && b.loadPos == 3)
        {
            return -1;
        }

        if (a.loadPos == 3 && b.loadPos != 3)
        {
            return 1;
        }

        if (a.CanUpStar() && (!b.CanUpStar()))
        {
            return -1;
        }

        if ((!a.CanUpStar()) && b.CanUpStar())
        {
            return 1;
        }

        if (a.buyFlag && (!b.buyFlag))
        {
            return -1;
        }

        if ((!a.buyFlag) && b.buyFlag)
        {
            return 1;
        }

        if (a.id > b.id)
        {
            return 1;
        }

        if (a.id < b.id)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Order for the break view: CanBreak(true) first, then bought, then ascending id. Distinct ids
    /// already decide the result, so the loadPos checks after the id tests only matter for two
    /// entries with the same id.
    /// </summary>
    int CompareWeaponBreak(WeaponData a, WeaponData b)
    {
        if (a.CanBreak(true) && (!b.CanBreak(true)))
        {
            return -1;
        }

        if ((!a.CanBreak(true)) && b.CanBreak(true))
        {
            return 1;
        }

        if (a.buyFlag && (!b.buyFlag))
        {
            return -1;
        }

        if ((!a.buyFlag) && b.buyFlag)
        {
            return 1;
        }

        if (a.id > b.id)
        {
            return 1;
        }

        if (a.id < b.id)
        {
            return -1;
        }

        if (a.loadPos == 1 && b.loadPos == 2)
        {
            return -1;
        }

        if (a.loadPos == 1 && b.loadPos == 3)
        {
            return -1;
        }

        if (a.loadPos == 2 && b.loadPos == 1)
        {
            return 1;
        }

        if (a.loadPos == 2 && b.loadPos == 3)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// flag selects the view, using the ArsenalPanel.OpenFlag values: 3 is break, 0 and 1 share the
    /// make ordering, and anything else uses the star ordering. List.Sort reorders, in place,
    /// whatever list object the manager returned.
    /// </summary>
    public void refreshUI(int flag)
    {
        if (flag == 3)
        {
            mWeaponList = PlayerWeaponDataManager.GetInstance().GetCanBreakWeapons();
        }
        else
        {
            mWeaponList = PlayerWeaponDataManager.GetInstance().getAllWeapons();
        }
        if (flag == 3)
        {
            mWeaponList.Sort(CompareWeaponBreak);
        }
        else if (flag == 1 || flag == 0) //制造界面，排序和默认一样
        {
            mWeaponList.Sort(CompareWeapon);
        }
        else
        {
            mWeaponList.Sort(CompareWeaponStar);
        }
        
        // Hides GlobalPanel/GlobalBottom while the list is shown.
        PlayBottomAna(false);
        RefreshWeaponList(flag);
        if (flag == 0)
        {
            // Default view only: the tutorial selection of weapon 1020001 is queued through
            // PlanTool instead of being called now.
            PlanTool.mInstance.AddFrameTask("WaiteToGuiderM16", 5, WaiteToGuiderM16, null, 1);
        }
        if (GuiderManager.StepCheck(70, 0, 0))
        {
        }
    }

    void WaiteToGuiderM16(object para)
    {
        GuiderSelectM16();
    }

    /// <summary>
    /// The spring panel is switched off while rows are rebound, and stays off until CheckShowOrOff
    /// turns it back on after the deferred selection.
    /// </summary>
    void RefreshWeaponList(int flag)
    {
        mWeaponScroll.GetComponent<SpringPanel>().enabled = false;
        int dataCount = mWeaponList.Count;
        // AdjustNum guarantees at least dataCount children, so GetChild(i) in the loop below is in
        // range.
        AdjustNum(dataCount, flag);

        WeaponUnion selectUnion = null;
        // Remembers which weapon was selected so its row can be found again after resorting; 0
        // means nothing was selected.
        int chuMoWeaponId = 0;
        if (mCurSelectWeaponUnion != null)
        {
            chuMoWeaponId = mCurSelectWeaponUnion._weaponData.id;
        }

        for (int i = 0; i < dataCount; i++)
        {
            GameObject item = mWeaponScroll.transform.GetChild(i).gameObject;
            item.SetActive(true);
            WeaponUnion weaponUnion = item.GetComponent<WeaponUnion>();
            if (weaponUnion == null)
            {
                weaponUnion = item.AddComponent<WeaponUnion>();
            }
            weaponUnion.refresh(mWeaponList[i], flag);
            AdjustUnionAlpha(item, mWeaponList[i].buyFlag);
            // The default view always picks the first row. Other views pick the first row, unless
            // the previously selected weapon id turns up again and the manager still returns that
            // weapon, in which case that row wins.
            if (flag == 0)
            {
                if (i == 0)
                {
                    selectUnion = weaponUnion;
                }
            }
            else
            {
                if (i == 0)
                {
                    selectUnion = weaponUnion;
                }

                if (chuMoWeaponId != 0 && mWeaponList[i].id == chuMoWeaponId)
                {
                    var othData = PlayerWeaponDataManager.GetInstance().getWeaponById(chuMoWeaponId);
                    if (othData != null)
                    {
                        selectUnion = weaponUnion;
                    }
                }
            }
        }

        // selectUnion is null only when the list is empty; the old selection is then cleared
        // instead of keeping a row that now holds other data.
        if (selectUnion == null && mCurSelectWeaponUnion != null)
        {
            mCurSelectWeaponUnion.SetSelected(false);
            mCurSelectWeaponUnion = null;
        }

        // Flag 0 goes through WaitToSelectOneWeapon, which announces detail flag 1, and hides the
        // gun model first. Other views use WaitToSelectOneWeaponEx, which announces detail flag 0.
        if (flag == 0)
        {
            HideWeaponModel();
            PlanTool.mInstance.AddFrameTask("waittoselectoneweapon", 2, WaitToSelectOneWeapon, selectUnion, 1);
        }
        else
        {
            PlanTool.mInstance.AddFrameTask("waittoselectoneweapon", 2, WaitToSelectOneWeaponEx, selectUnion, 1);
        }
    }

    /// <summary>
    /// Deselects every row not bound to the given id, including inactive rows. It returns at the
    /// first row without a WeaponUnion, leaving the rows after it untouched.
    /// </summary>
    void CancleSelectState(object arg, int id)
    {
        int count = mWeaponScroll.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject item = mWeaponScroll.transform.GetChild(i).gameObject;
            WeaponUnion weaponUnion = item.GetComponent<WeaponUnion>();
            if (weaponUnion == null)
            {
                return;
            }
            if (weaponUnion._weaponData.id != id)
            {
                weaponUnion.SetSelected(false);
            }
        }
    }

    //选取一枪制造界面
    void WaitToSelectOneWeapon(object p)
    {
        // p is the row chosen in RefreshWeaponList and is null for an empty list; SelectOneWeapon
        // then keeps the current selection, if there is one.
        WeaponUnion union = p as WeaponUnion;
        SelectOneWeapon(union, 1);
        CheckShowOrOff(union);
    }

    //选取一枪升级界面
    void WaitToSelectOneWeaponEx(object p)
    {
        WeaponUnion union = p as WeaponUnion;
        SelectOneWeapon(union, 0);
        CheckShowOrOff(union);
    }

    /// <summary>
    /// Re-enables the spring panel, then scrolls so that a selected row past the third stays in
    /// view. The row index is its local y divided by the grid cell height, and rows 0 to 2 need no
    /// scrolling. Example: cellHeight 100 and y = -500 give index 5, so the offset is (5-2)*100 =
    /// 300, which then goes through GetDragAmondt.
    /// </summary>
    void CheckShowOrOff(WeaponUnion cur)
    {
        mWeaponScroll.transform.GetComponent<SpringPanel>().enabled = true;
        if (cur == null)
        {
            return;
        }
        UIGrid gridScript = mWeaponScroll.transform.GetComponent<UIGrid>();
        float itemHeight = gridScript.cellHeight;
        float index = cur.transform.localPosition.y / itemHeight;
        int count = (int)(Mathf.Abs(index));
        if (count <= 2)
        {
            return;
        }
        float offset = (count - 2) * itemHeight;
        mWeaponScroll.MoveAbsolute(new Vector3(0, GetDragAmondt(offset), 0));
    }

    /// <summary>
    /// Divides the pixel offset by half of the first UIRoot's manualHeight. Example: manualHeight
    /// 720 gives b = 360, so an offset of 300 becomes about 0.83.
    /// </summary>
    float GetDragAmondt(float orgin)
    {
        float a = 2.0f;
        float b = UIRoot.list[0].manualHeight / a;
        return (orgin / b);
    }

    /// <summary>
    /// Does nothing if GlobalPanel isn't in the scene.
    /// </summary>
    void PlayBottomAna(bool play)
    {
        GameObject obj = GameObject.Find("GlobalPanel");
        if (obj == null)
        {
            return;
        }
        GameObject topPanel = obj.transform.Find("GlobalBottom").gameObject;
        topPanel.SetActive(play);
    }

    /// <summary>
    /// Calls ShowWeapon with zero ids and false at the UIDetail position on the GunModel object.
    /// </summary>
    void HideWeaponModel()
    {
        GameObject gunModel = GameObject.Find("GunModel");
        UIGunModelManager gm = gunModel.GetComponent<UIGunModelManager>();
        gm.ShowWeapon(0, 0, UIGunModelManager.ShowPos.UIDetail, false);
    }

    /// <summary>
    /// Dims unbought weapons: sprites drop to alpha 0.5 and labels to 0.1, while bought weapons go
    /// back to 1, and the RGB is kept either way. Sprites named Red, sprites whose parent is
    /// Aptitude, and labels named Name keep their alpha. Inactive children are included as well.
    /// </summary>
    public static void AdjustUnionAlpha(GameObject item, bool buy)
    {
        UISprite[] sprites = item.transform.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name.Equals("Red"))
            {
                continue;
            }
            if (sprites[i].transform.parent.name.Equals("Aptitude"))
            {
                continue;
            }
            Color cl = sprites[i].color;
            float toAlpha = buy ? 1f : 0.5f;
            sprites[i].color = new Color(cl.r, cl.g, cl.b, toAlpha);
        }
        UILabel[] labels = item.transform.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; i++)
        {
            if (labels[i].name.Equals("Name"))
            {
                continue;
            }
            Color cl = labels[i].color;
            float toAlpha = buy ? 1f : 0.1f;
            labels[i].color = new Color(cl.r, cl.g, cl.b, toAlpha);
        }
    }

    //将枪械列表中枪械node，调整到合适的数量
    void AdjustNum(int itemCount, int flag)
    {
        // Clones the template until there are itemCount rows, wires each clone's click to
        // ClickOneWeapon, and repositions the grid. Surplus rows are deactivated rather than
        // destroyed, so later refreshes reuse them.
        if (mWeaponScroll.transform.childCount < itemCount)
        {
            int addNum = itemCount - mWeaponScroll.transform.childCount;
            for (int i = 0; i < addNum; i++)
            {
                var a = NGUITools.AddChild(mWeaponScroll.gameObject, mModel);
                a.SetActive(true);
                UIEventListener.Get(a).onClick = ClickOneWeapon;
            }
            UIGrid switchGrid = mWeaponScroll.transform.GetComponent<UIGrid>();
            switchGrid.Reposition();
            //在排序完成后执行操作
            switchGrid.keepWithinPanel = true;            
            switchGrid.onReposition = MyReposition;            
        }

        if (mWeaponScroll.transform.childCount > itemCount)
        {
            // Deactivating a row doesn't change childCount, so this loop reaches every surplus
            // row.
            for (int i = itemCount; i < mWeaponScroll.transform.childCount; i++)
            {
                mWeaponScroll.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Returns the scroll view to its starting position after the row count changes.
        mWeaponScroll.ResetPosition();
        mOffsetX = mWeaponScroll.transform.localPosition.x;
    }

    void MyReposition()
    {      
    }

    /// <summary>
    /// Clicking the row that is already selected only plays the sound. Otherwise the old row is
    /// deselected, the new one becomes current and is announced with the default open flag, and
    /// then the step 65 guider check runs.
    /// </summary>
    void ClickOneWeapon(GameObject click)
    {
        AudioManger.isCancel = false;
        if (AudioManger.AudioInstance != null)
        {
            AudioManger.AudioInstance.PlayGeneAudio(this.gameObject, AudioCfg.UISound.CLICK_COMMON, false, true, 1.0f, false);
        }
        WeaponUnion weaponUnion = click.GetComponent<WeaponUnion>();
        if (weaponUnion == mCurSelectWeaponUnion)
        {
            return;
        }
        if (mCurSelectWeaponUnion != null)
        {
            mCurSelectWeaponUnion.SetSelected(false);
        }
        mCurSelectWeaponUnion = weaponUnion;
        SelectOneWeapon();
        GuiderMakeMaterial();
    }

    /// <summary>
    /// A null argument keeps mCurSelectWeaponUnion, which lets clicks, which set it beforehand,
    /// share this path with the deferred selections. ArsenalPanel.showDetailWin treats flag 1 as
    /// the make view.
    /// </summary>
    void SelectOneWeapon(WeaponUnion weaponUnion = null, int flag = (int)ArsenalPanel.OpenFlag.open)
    {
        if (weaponUnion != null)
        {
            mCurSelectWeaponUnion = weaponUnion;
        }
        if (mCurSelectWeaponUnion == null)
        {
            return;
        }
        mCurSelectWeaponUnion.SetSelected(true);
        WeaponData data = mCurSelectWeaponUnion.getWeaponData();
        EventManager.GetInstance().dispath(EventKey.KEY_SELECT_WEAPON_DETAIL, data, flag);
    }

    /// <summary>
    /// Rebuilds the AttrList rows from the hidden Attrunion template, one row per value from
    /// getAttrNumList, with each row labelled by WeaponData.tipText at the same index.
    /// </summary>
    void refreshDetailInfo(GameObject detail, WeaponData data)
    {
        if (detail != null)
        {
            GameObject originalItem = detail.transform.Find("Attrunion").gameObject;
            originalItem.SetActive(false);

            GameObject attrList = detail.transform.Find("AttrList").gameObject;
            // Each child is unparented before Destroy: Destroy only takes effect at the end of the
            // frame, so without unparenting childCount would never drop and the loop would not
            // end.
            while (attrList.transform.childCount > 0)
            {
                GameObject child = attrList.transform.GetChild(0).gameObject;
                child.transform.parent = null;
                Object.Destroy(child);
            }
            List<float> tempList = data.getAttrNumList(data);

            for (int i = 0; i < tempList.Count; i++)
            {
                GameObject item = NGUITools.AddChild(attrList, originalItem);
                item.SetActive(true);
                UILabel itemName = item.transform.Find("Name").GetComponent<UILabel>();
                itemName.text = "[b]" + WeaponData.tipText[i];
                UILabel itemNum = item.transform.Find("Num").GetComponent<UILabel>();
                itemNum.text = "[b]" + tempList[i].ToString();
            }
            UIGrid attrGrid = attrList.transform.GetComponent<UIGrid>();
            if (attrGrid != null)
            {
                attrGrid.Reposition();
            }
        }
    }

    /// <summary>
    /// Selects the first row bound to weapon 1020001 and announces it with flag 0, without changing
    /// mCurSelectWeaponUnion.
    /// </summary>
    void GuiderSelectM16Star(object p)
    {
        int count = mWeaponScroll.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject item = mWeaponScroll.transform.GetChild(i).gameObject;
            WeaponUnion weaponUnion = item.GetComponent<WeaponUnion>();
            if (weaponUnion != null && weaponUnion._weaponData.id == 1020001)
            {
                weaponUnion.SetSelected(true);
                EventManager.GetInstance().dispath(EventKey.KEY_SELECT_WEAPON_DETAIL, weaponUnion._weaponData, 0);
                return;
            }
        }
    }

    /// <summary>
    /// Checks tutorial steps 64, 68, 70 and 74 in turn against the row bound to weapon 1020001.
    /// Steps 64 and 68 return after the first match. Steps 70 and 74 scan every row, and later step
    /// checks still run in the same call.
    /// </summary>
    void GuiderSelectM16()
    {
        if (GuiderManager.StepCheck(64, 1, 1))
        {
            int count = mWeaponScroll.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                GameObject item = mWeaponScroll.transform.GetChild(i).gameObject;
                WeaponUnion weaponUnion = item.GetComponent<WeaponUnion>();
                if (weaponUnion != null && weaponUnion._weaponData.id == 1020001)
                {
                    // Step 64 clones the row as the guide target and dispatches the model camera
                    // event with false, which hides that camera.
                    GameObject go = GuiderManager.CheckGuidClone(64, item, true, null, true);
                    EventManager.GetInstance().dispath(EventKey.ARSENAL_PLAY_SAOGUANG_EFFECT, false, 0);
                    return;
                }
            }
        }
        if (GuiderManager.StepCheck(68, 1, 1))
        {
            int count = mWeaponScroll.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                GameObject item = mWeaponScroll.transform.GetChild(i).gameObject;
                WeaponUnion weaponUnion = item.GetComponent<WeaponUnion>();
                if (weaponUnion != null && weaponUnion._weaponData.id == 1020001)
                {
                    weaponUnion.SetSelected(true);
                    EventManager.GetInstance().dispath(EventKey.KEY_SELECT_WEAPON_BUTTON, null, 0);
                    return;
                }
            }
        }

        // Each matching row is selected and triggers the make click event.
        if (GuiderManager.StepCheck(70, 1, 1))
        {
            int count = mWeaponScroll.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                GameObject item = mWeaponScroll.transform.GetChild(i).gameObject;
                WeaponUnion weaponUnion = item.GetComponent<WeaponUnion>();
                if (weaponUnion != null && weaponUnion._weaponData.id == 1020001)
                {
                    weaponUnion.SetSelected(true);
                    EventManager.GetInstance().dispath(EventKey.ARSENAL_MAKE_CLICK, null, 0);
                }
            }
        }

        if (GuiderManager.StepCheck(74, 1, 1))
        {
            int count = mWeaponScroll.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                GameObject item = mWeaponScroll.transform.GetChild(i).gameObject;
                WeaponUnion weaponUnion = item.GetComponent<WeaponUnion>();
                if (weaponUnion != null && weaponUnion._weaponData.id == 1020001)
                {
                    weaponUnion.SetSelected(true);
                    EventManager.GetInstance().dispath(EventKey.ARSENAL_TAKALL_XIAOFEI, null, 0);
                }
            }
        }
    }

    /// <summary>
    /// When step 65 passes its check, curStep is set to 65 before ARSENAL_GUIDERXIAOFEI is
    /// dispatched.
    /// </summary>
    void GuiderMakeMaterial()
    {
        if (GuiderManager.StepCheck(65, 1, 1))
        {
            GuiderManager.curStep = 65;
            EventManager.GetInstance().dispath(EventKey.ARSENAL_GUIDERXIAOFEI, null, 0);
        }
    }

    /// <summary>
    /// Sets the static GuiderBehavior offset, rotation and click mode before the step 75 guide
    /// clone is made from the whole scroll view.
    /// </summary>
    void GuiderWeaponList(object obj, int arg1)
    {
        GuiderBehavior.guiderOffset = new Vector3(-203f, -26f, 700f);
        GuiderBehavior.localRotate = new Vector3(0, 0f, -90f);
        GuiderBehavior.isNormalClick = true;
        GameObject go = GuiderManager.CheckGuidClone(75, mWeaponScroll.transform.gameObject, false, null, true);
    }
    // The arsenal editor's name for the selected weapon
    public static WeaponData selectedWeapon { get { return mCurSelectWeapon; } set { mCurSelectWeapon = value; } }
}
