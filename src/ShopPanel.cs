/*
 * Shop screen with four tabs (weapon, prop, fragment and package), each a child object that Awake
 * fits with its content component. Tab clicks refresh the matching content, and initUI opens on
 * the package tab. playAna slides the top and bottom tab bars in or out. After the top bar slides
 * out, openMainPanel hides the shop and raises showMainUi.
 */
using UnityEngine;

/// <summary>
/// 商店
/// </summary>
public class ShopPanel : MonoBehaviour
{
    #region  私有变量.
    private ShopWeapon _weaponWin;
    private ShopProp _propWin;
    private ShopPackage _packWin;
    private ShopFrag _fragWin;

    private UIToggle _weaponTabTrigger;
    private UIToggle _propTabTrigger;
    private UIToggle _fragTabTrigger;
    private UIToggle _packTabTrigger;

    private GameObject _camera3D;
    #endregion

    #region 构造函数.
    public ShopPanel()
    {
    }
    #endregion

    #region  响应函数
    private void Awake()
    {
        var weaponGo = transform.Find("WeaponShop").gameObject;
        // Each tab object is activated before AddComponent so Unity runs the new component's Awake
        // immediately; every tab but the weapon tab is then hidden again.
        weaponGo.SetActive(true);
        _weaponWin = weaponGo.AddComponent<ShopWeapon>();

        var propGo = transform.Find("PropShop").gameObject;
        propGo.SetActive(true);
        _propWin = propGo.AddComponent<ShopProp>();
        propGo.SetActive(false);

        var fragGo = transform.Find("FragShop").gameObject;
        fragGo.SetActive(true);
        _fragWin = fragGo.AddComponent<ShopFrag>();
        fragGo.SetActive(false);

        var packageGo = transform.Find("PackageShop").gameObject;
        packageGo.SetActive(true);
        _packWin = packageGo.AddComponent<ShopPackage>();
        packageGo.SetActive(false);

        
        var weaponTabGo = transform.Find("TopTab/WeaponTab").gameObject;
        _weaponTabTrigger = weaponTabGo.GetComponent<UIToggle>();
        UIEventListener.Get(weaponTabGo).onClick = showWeaponShop;

        var propTabGo = transform.Find("TopTab/PropTab").gameObject;
        _propTabTrigger = propTabGo.GetComponent<UIToggle>();
        UIEventListener.Get(propTabGo).onClick = showPropShop;

        var packageTabGo = transform.Find("TopTab/PackageTab").gameObject;
        UIEventListener.Get(packageTabGo).onClick = showPackageShop;
        _packTabTrigger = packageTabGo.GetComponent<UIToggle>();

        var fragTabGo = transform.Find("TopTab/FragTab").gameObject;
        UIEventListener.Get(fragTabGo).onClick = ShowFragShop;
        _fragTabTrigger = fragTabGo.GetComponent<UIToggle>();

        _camera3D = GameObject.Find("3DCamera");
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void initUI()
    {
        if (_packTabTrigger != null)
        {
            // startsActive marks the package toggle as the initial selection before that tab is
            // shown.
            _packTabTrigger.startsActive = true;
        }
        showPackageShop(null);
    }

    private void playAna(bool isOpen = true)
    {
        var topTabTween = transform.Find("TopTab").GetComponent<TweenPosition>();
        if(isOpen){
            // Clears an openMainPanel callback left from a previous close, so opening does not
            // hide the shop when the slide ends.
            topTabTween.onFinished.Clear();  
            topTabTween.PlayForward();
        }
        else{
            topTabTween.PlayReverse();
            // openMainPanel runs once the top bar has slid out.
            EventDelegate.Add(topTabTween.onFinished, openMainPanel);
        }

        var downTabTween = transform.Find("BottomTab").GetComponent<TweenPosition>();
        if (isOpen)
        {
            // Snaps the bottom bar to its start position so it always slides in from the same
            // place.
            downTabTween.transform.localPosition = downTabTween.from;
            downTabTween.PlayForward();
        }
        else
        {
            downTabTween.PlayReverse();
        }
    }

    private void showWeaponShop(GameObject go)
    {
        if (_weaponWin != null)
        {
            _weaponWin.refreshUI(0);
        }
    }

    private void closeShop(GameObject go)
    {
        playAna(false);
    }

    void openMainPanel()
    {
        gameObject.SetActive(false);
        EventManager.GetInstance().dispath(EventKey.showMainUi, null, 0);
    }

    private void showPropShop(GameObject go)
    {
        if (_propWin != null)
        {
            _propWin.refreshUI();
        }
    }

    private void showPackageShop(GameObject go)
    {
        if (_packWin != null)
        {
            _packWin.refreshUI(0);
        }
    }

    /// <summary>
    /// 碎片
    /// </summary>
    private void ShowFragShop(GameObject go)
    {
        if (_fragWin != null)
        {
            _fragWin.refreshUI();
        }
    }

    #endregion
}
