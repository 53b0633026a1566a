/*
 * One package row in the shop. refreshUI picks which backgrounds, icons and sold-out marker to
 * show for the package type. For non-energy boxes it starts a cycle in which two alpha tweens fade
 * in an icon and, on finishing, call ChangeIcon to switch to the next id from ShopBuyPackageWin's
 * box arrays. Update scrolls the "_Mask" texture offset of the gold background every frame. A
 * click opens the buy window through OPEN_BUYPACKAGEWIN_EVENT unless the package is marked sold.
 */
using UnityEngine;
/// <summary>
/// 一个商店得Union
/// </summary>
public class ShopPackageUnion : MonoBehaviour
{
    #region 私有变量.
    private PackageData data;
    private GameObject _soldOverGo;
    private GameObject _energyGo;
    private GameObject _realBoxGo;
    private GameObject _yellowGo;
    private GameObject _yinGo;
    private UISprite sIcon;
    private UISprite pIcon;
    private TweenAlpha sTween;
    private TweenAlpha pTween;
    private int mIndex;
    /// <summary>
    /// Mask offset animated by PlayMadeSpec, starting at 0.9.
    /// </summary>
    private float mDelta = 0.9f;
    #endregion

    #region 构造函数.
    public ShopPackageUnion()
    {
    }

    #endregion
    #region 响应函数.
    private void Awake()
    {
        _yellowGo = transform.Find("Box/Goldbg").gameObject;
        _yinGo = transform.Find("Box/Yinbg").gameObject;
        _realBoxGo = transform.Find("Box").gameObject;

        var boto = transform.Find("boto").gameObject;
        UIEventListener.Get(boto).onClick = showBuyWin;

        _soldOverGo = transform.Find("SaleOver").gameObject;
        _energyGo = transform.Find("Energy").gameObject;

        sIcon = transform.Find("Box/Icon/Gun").GetComponent<UISprite>();
        pIcon = transform.Find("Box/Icon/Prop").GetComponent<UISprite>();

        sTween = sIcon.transform.GetComponent<TweenAlpha>();
        // Both tweens call ChangeIcon when they finish, which keeps the icon cycle running.
        EventDelegate.Add(sTween.onFinished, ChangeIcon);
        pTween = pIcon.transform.GetComponent<TweenAlpha>();
        EventDelegate.Add(pTween.onFinished, ChangeIcon);
    }

    private void Update()
    {
        PlayMadeSpec();
    }

    private void showBuyWin(GameObject go)
    {
        // issale true means sold out here, so only unsold packages open the buy window.
        if (!data.issale)
        {
            EventManager.GetInstance().dispath(ShopPackage.OPEN_BUYPACKAGEWIN_EVENT, data,0);
        }
        else 
        {
            Helper.ToastShow("已经销售一空！");
        }
    }


    void PlayMadeSpec()
    {
        // Moves 0.02 per frame from 0.9. It passes -1 on frame 96, then returns early without
        // touching the material until it falls below -3 on frame 196, where it resets to 0.9,
        // giving a 100-frame pause between sweeps.
        mDelta -= 0.02f;
        if (mDelta < -1)
        {
            if (mDelta > -3) return;
            mDelta = 0.9f;
        }

        var t = _yellowGo.transform.Find("Gold");
        var r = t.GetComponent<Renderer>();
        if (r != null)
        {
            // sharedMaterial changes the material asset itself, so every renderer sharing it
            // scrolls in step.
            var m = r.sharedMaterial;
            m.SetTextureOffset("_Mask", new Vector2(mDelta, 0));
        }
    } 

    public void refreshUI(PackageData pd)
    {
        // Calling Awake directly sets the child references even if this runs before Unity has
        // called Awake on this object.
        Awake();
        data = pd;
        if (data == null)
        {
            return;
        }

        _yellowGo.SetActive(data.type == PackageData.PacageType.gold);
        _yinGo.SetActive(data.type == PackageData.PacageType.yin);

        _soldOverGo.SetActive(data.issale);
        _realBoxGo.SetActive(data.type != PackageData.PacageType.energy);
        _energyGo.SetActive(data.type == PackageData.PacageType.energy);
        ShowIconAna();
    }

    void ShowIconAna()
    {
        float speed = 4f;
        PlanTool.Instance.RemoveTask("changeshopboxaward");

        if (data.type == PackageData.PacageType.energy)
        {
            return;
        }

        sIcon.alpha = 0;
        pIcon.alpha = 0;

        sTween.duration = speed;
        sTween.PlayForward();

        pTween.duration = speed;
        pTween.PlayForward();

        // Random start index from 1 to 99, so rows do not all show the same icon first.
        mIndex = Random.Range(1, 100);

        ChangeIcon();
    }

    void ChangeIcon()
    {
        int[] tids;

        // Gold boxes use the yellow array and every other type uses the red one.
        if (data.type == PackageData.PacageType.gold)
        {
            tids = ShopBuyPackageWin.yellowBoxIds;
        }
        else
        {
            tids = ShopBuyPackageWin.redBoxIds;
        }

        // The index wraps by the array length: mIndex 6 with four ids selects element 2.
        var t = mIndex % tids.Length;
        var tCfg = PlayerWeaponDataManager.GetInstance().getWeaponCfgById(tids[t]);
        // Ids with a weapon config show the gun sprite and others the prop sprite; both get the id
        // as sprite name, so whichever is visible is set.
        sIcon.gameObject .SetActive(tCfg!= null);
        pIcon.gameObject.SetActive(tCfg == null);

        pIcon.spriteName = tids[t].ToString();
        sIcon.spriteName = tids[t].ToString();

        mIndex++;

        // Restarting both tweens from zero starts the next fade, whose completion calls back here.
        sTween.value = 0;
        sTween.PlayForward();

        pTween.value = 0;
        pTween.PlayForward();
    }
    #endregion
}
