/*
 * Root of the arsenal screen: Awake attaches the Editor, Detail, Main and List components to child
 * objects and registers for three events. showMainWin shows the main equipped-weapon view.
 * showListWin shows the list and detail together and passes the event flag on to
 * ArsenalList.refreshUI. KEY_SELECT_WEAPON_DETAIL, sent by the list, reaches showDetailWin, which
 * refreshes ArsenalDetail. For flag 1 it also hides the model camera and shows it again changeTime
 * seconds later. isInDetail and changeTime are static, so other classes read and change them.
 */
using UnityEngine;

public class ArsenalPanel : MonoBehaviour
{
    ArsenalDetail arsenalDetail;
    ArsenalMain arsenalMain;
    ArsenalList arsenalList;
    ArsenalEditor arsenalEditor;
    GameObject arsenaBg;
    GameObject leftBg;
    //是否在列表或制造界面
    public static bool isInDetail = false;
    public static float changeTime = 0.6f;

    void Awake()
    {
        GameObject arsenalDetial1 = transform.Find("WeaponEditor").gameObject;
        // Each child is activated before AddComponent so that the new component's Awake runs at
        // once; Unity delays Awake on inactive objects. Detail, Main and List are switched off
        // again afterwards, while WeaponEditor stays active.
        arsenalDetial1.SetActive(true);
        arsenalEditor = arsenalDetial1.AddComponent<ArsenalEditor>();
        leftBg = transform.Find("LeftBg").gameObject;
        arsenaBg = transform.Find("ArsenalBg").gameObject;

        GameObject arsenalDetial = transform.Find("WeaponDetail").gameObject;
        arsenalDetial.SetActive(true);
        arsenalDetail = arsenalDetial.AddComponent<ArsenalDetail>();
        arsenalDetial.SetActive(false);

        GameObject main = transform.Find("Main").gameObject;
        main.SetActive(true);
        arsenalMain = main.AddComponent<ArsenalMain>();
        main.SetActive(false);

        GameObject list = transform.Find("WeaponList").gameObject;
        list.SetActive(true);
        arsenalList = list.AddComponent<ArsenalList>();
        list.SetActive(false);

        EventManager.GetInstance().addEvent(EventKey.KEY_SELECT_WEAPON_DETAIL, showDetailWin);
        EventManager.GetInstance().addEvent(EventKey.ARSENAL_SHOWLIST_EVENT, showListWin);
        EventManager.GetInstance().addEvent(EventKey.ARSENAL_SHOWMAIN_EVENT, showMainWin);
    }

    void OnDestroy()
    {
        EventManager.GetInstance().removeEvent(EventKey.KEY_SELECT_WEAPON_DETAIL, showDetailWin);
        EventManager.GetInstance().removeEvent(EventKey.ARSENAL_SHOWLIST_EVENT, showListWin);
        EventManager.GetInstance().removeEvent(EventKey.ARSENAL_SHOWMAIN_EVENT, showMainWin);
    }

    public void OpenUI()
    {
        showMainWin();
    }

    public void CloseUI()
    {
        // Resets the detail's curModelId and the editor's last tab; nothing happens if the detail
        // component is missing.
        if (arsenalDetail == null)
        {
            return;
        }
        arsenalDetail.curModelId = 0;
        if (arsenalEditor != null)
        {
            arsenalEditor.mLastSelectTab = null;
        }
    }

    /// <summary>
    /// With play true the panel snaps to tp.to, because duration is set to 0. With false it is
    /// placed at tp.from and played in reverse. The callback, if given, runs when the tween
    /// finishes.
    /// </summary>
    public void PlayerMainAna(bool play, EventDelegate.Callback callback = null)
    {
        TweenPosition tp = arsenalMain.GetComponent<TweenPosition>();
        tp.onFinished.Clear();
        if (play)
        {
            arsenalMain.transform.localPosition = tp.to;
            tp.duration = 0;
            tp.PlayForward();
        }
        else
        {
            arsenalMain.transform.localPosition = tp.from;
            tp.PlayReverse();
        }
        if (callback != null)
        {
            EventDelegate.Add(tp.onFinished, callback);
        }
    }

    public void showMainWin(object data = null, int flag = 0)
    {
        if (arsenalMain == null)
        {
            return;
        }

        showorhideviw(arsenalMain.gameObject);
        arsenalMain.refreshUI();

        PlayerMainAna(true);
    }

    void showDetailWin(object data, int flag = 0)
    {
        WeaponData detailWeaponData = data as WeaponData;

        // Flag 1 is OpenFlag.maketab, sent by the list's default-view selection.
        if (flag == 1)
        {
            EventManager.GetInstance().dispath(EventKey.ARSENAL_PLAY_SAOGUANG_EFFECT, false, 0);

            if (PlanTool.mInstance != null)
            {
                PlanTool.mInstance.AddTimeTask("openmodelcamerofarsenal", changeTime, OpenModelCamer, null, 1);
            }
        }
        arsenalDetail.refreshUI(detailWeaponData, flag);
    }

    void OpenModelCamer(object p)
    {
        EventManager.GetInstance().dispath(EventKey.ARSENAL_PLAY_SAOGUANG_EFFECT, true, 0);
    }

    public void showListWin(object data = null, int flag = 0)
    {
        showorhideviw(arsenalList.gameObject);
        arsenalList.refreshUI(flag);
    }

    /// <summary>
    /// Only two layouts exist: Main alone, or List and Detail together with both backgrounds and
    /// the editor. isInDetail is true for the second layout.
    /// </summary>
    void showorhideviw(GameObject one)
    {
        arsenaBg.SetActive(!arsenalMain.gameObject.Equals(one));
        leftBg.SetActive(!arsenalMain.gameObject.Equals(one));
        arsenalMain.gameObject.SetActive(arsenalMain.gameObject.Equals(one));
        arsenalDetail.gameObject.SetActive(arsenalDetail.gameObject.Equals(one) || arsenalList.gameObject.Equals(one));
        arsenalList.gameObject.SetActive(arsenalDetail.gameObject.Equals(one) || arsenalList.gameObject.Equals(one));

        isInDetail = arsenalDetail.gameObject.Equals(one) || arsenalList.gameObject.Equals(one);
        arsenalEditor.gameObject.SetActive(!arsenalMain.gameObject.Equals(one));
    }
    /// <summary>
    /// These values match the flags ArsenalList.refreshUI tests: 3 sorts by break, 0 and 1 by make,
    /// and 2 and 4 by star.
    /// </summary>
    public enum OpenFlag
    {
        open = 0,
        maketab = 1,
        upstartab = 2,
        breaktab = 3,
        updateweapon = 4
    }

    // UI_MainAnim's name for the delay before the model camera shows again, set per entry path
    public static float arsenalMax { get { return changeTime; } set { changeTime = value; } }
}
