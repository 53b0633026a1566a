/*
 * Purchase dialog for a shop package, with one panel per package type under "View" and a scale
 * tween that opens and closes it. refreshUI stores the package, shows the matching panel and plays
 * the tween forward. A confirm click checks and deducts Charge.silverNum, records the purchase
 * through AdddPackage and closes. Closing plays the tween in reverse; when it finishes, CloseTask
 * hides the dialog and raises CLOSE_BUYPACKAGEWIN_EVENT so the owning list rebuilds.
 * ShopPackageUnion also reads the static id arrays to cycle box icons.
 */
using UnityEngine;

public class ShopBuyPackageWin : MonoBehaviour
{
    /// <summary>
    /// Ids and counts are parallel arrays: the count at index i belongs to the id at index i.
    /// </summary>
    public static int[] yellowBoxIds = new int[] { 1020007,10307,10311,10308 };
    public static int[] yellowBoxNums = new int[] { 1, 1, 1, 1 };
    public static int[] redBoxIds = new int[] { 1020002,10304,10404, 10312};
    public static int[] redBoxNums = new int[] { 1, 1,20, 1};
    // 土豪金礼包（黄）与土豪银礼包（红）在发放代码里的其他名字
    public static int[] Package_Weapons { get { return yellowBoxIds; } set { yellowBoxIds = value; } }
    /// <summary>
    /// These properties alias the arrays above; assigning through one replaces the array that the
    /// matching field, and ShopPackageUnion, then read.
    /// </summary>
    public static int[] Package_Weapons_Num { get { return yellowBoxNums; } set { yellowBoxNums = value; } }
    public static int[] Package_Weapons1 { get { return redBoxIds; } set { redBoxIds = value; } }
    public static int[] Package_Weapons_Num1 { get { return redBoxNums; } set { redBoxNums = value; } }

    #region  私有变量.
    private GameObject _energyGo;
    private GameObject _yellowGo;
    private GameObject _yinGo;

    private PackageData _ppd;

    private TweenScale _tween;
    #endregion

    #region 构造函数.
    public ShopBuyPackageWin()
    {
    }
    #endregion

    #region  响应函数
    private void Awake()
    {
        var mBasePanelGo = transform.Find("View").gameObject;
        _tween = mBasePanelGo.transform.GetComponent<TweenScale>();
        // Disabled until refreshUI plays it, so the dialog does not animate on load.
        _tween.enabled =false;

        _yellowGo = mBasePanelGo.transform.Find("Yellowbg").gameObject;
        _yinGo = mBasePanelGo.transform.Find("Baijinbg").gameObject;
        _energyGo = mBasePanelGo.transform.Find("Energybg").gameObject;

        var confirmGo1 = _yellowGo.transform.Find("ConfirmBut").gameObject;
        UIEventListener.Get(confirmGo1).onClick = buyPackage;

        var confirmGo2 = _yinGo.transform.Find("ConfirmBut").gameObject;
        UIEventListener.Get(confirmGo2).onClick = buyPackage;

        var confirmGo3 = _energyGo.transform.Find("ConfirmBut").gameObject;
        // The energy panel has its own handler, though it performs the same check and deduction as
        // buyPackage.
        UIEventListener.Get(confirmGo3).onClick = ClickBuyEnergyPackage;

        var closeGo1 = _yellowGo.transform.Find("Close").gameObject;
        UIEventListener.Get(closeGo1).onClick = closeWin;

        var closeGo2 = _yinGo.transform.Find("Close").gameObject;
        UIEventListener.Get(closeGo2).onClick = closeWin;

        var closeGo3 = _energyGo.transform.Find("Close").gameObject;
        UIEventListener.Get(closeGo3).onClick = closeWin;
    }

    public void refreshUI(PackageData ppd)
    {
        _ppd = ppd;

        _yellowGo.SetActive(_ppd.type == PackageData.PacageType.gold);
        _yinGo.SetActive(_ppd.type == PackageData.PacageType.yin);
        _energyGo.SetActive(_ppd.type == PackageData.PacageType.energy);

        // Clears the CloseTask callback that closeWin added, so finishing the opening animation
        // does not immediately hide the dialog again.
        _tween.onFinished.Clear();
        _tween.delay = 0;
        _tween.PlayForward();
    }

    private void buyPackage(GameObject go)
    {
        AudioManger.IsTriggerShow = false;
        // A price equal to the balance is accepted; the balance can reach zero but is not made
        // negative here.
        if (Charge.silverNum < _ppd.price)
        {
            Helper.ToastShow("金币不足！");
            return;
        }
        Charge.silverNum -= _ppd.price;

        // The deduction happens before AdddPackage, so the silver is already spent when the
        // purchase is recorded.
        AdddPackage();
        closeWin(null);
    }

    /// <summary>
    /// 点击购买体力礼包
    /// </summary>
    private void ClickBuyEnergyPackage(GameObject go)
    {
        AudioManger.IsTriggerShow = false;
        if (Charge.silverNum < _ppd.price)
        {
            Helper.ToastShow("金币不足！");
            return;
        }
        Charge.silverNum -= _ppd.price;

        AdddPackage();
        closeWin(null);
    }

    private void AdddPackage()
    {
        // Saves weapon data first, then sets the TuisongData flag and passes the purchase code for
        // the package type to MM.Buy; each type matches at most one branch.
        PlayerWeaponDataManager.SaveData();
        if (_ppd.type == PackageData.PacageType.yin)
        {
            TuisongData.randFlag = true;
            MM.Buy(MM.PCODE_BUY_YINPACKAGE);
        }
        if (_ppd.type == PackageData.PacageType.gold)
        {
            TuisongData.yinflag = true;
            MM.Buy(MM.PCODE_BUY_GOLDPACKAGE);
        }
        if (_ppd.type == PackageData.PacageType.energy)
        {
            MM.Buy(MM.PCODE_BUY_ENERGYPACKAGE);
        }
    }
    private void closeWin(GameObject go)
    {
        AudioManger.IsTriggerShow = false;
        _tween.PlayReverse();
        // CloseTask is added on every close; refreshUI clears the list on the next open.
        _tween.onFinished.Add(new EventDelegate(this, "CloseTask"));

        // The sound plays only for a click on a close button; closes after a purchase pass null
        // and stay silent.
        if (AudioManger.Instance != null && go != null)
        {
            AudioManger.Instance.PlayGeneAudio(this.transform.parent.gameObject, AudioCfg.UISound.openwin, false, false, 1f, false);
        }
    }

    void CloseTask()
    {
        gameObject.SetActive(false);
        // ShopPackage answers this event by rebuilding its package list, so a changed sale state
        // shows when the dialog is gone.
        EventManager.GetInstance().dispath(ShopPackage.CLOSE_BUYPACKAGEWIN_EVENT, null, 0);
    }
    #endregion
}
