/*
 * Shows the result popup after a weapon is forged or broken down. Awake caches the child widgets,
 * adds a WeaponUnion to the WeaponUnion child and wires both Close buttons. PopWin then shows
 * either the Break or the Make panel and fills the WeaponUnion, the icon sprite and the power
 * labels from the given WeaponData. It also plays the icon tweens. Opening dispatches
 * HandleModelCamera with false and either close sends it with true, so the two calls bracket the
 * popup. Only the forge panel's close also advances the new-player guide.
 */
using UnityEngine;

/// <summary> 军火库界面--< 打造成功弹框 >
/// </summary>
public class ArsenalPopWin : MonoBehaviour {

    GameObject _goBreak;                // 分解成功
    GameObject _goMake;                 // 打造成功

    WeaponUnion _weaponUnion;           // weapon元素
    WeaponData _data;                   // 数据

    TweenScale _icon;                   // 图标动画
    UISprite _iconPro;
    TweenScale _iconProTween;           // 图标闪烁
    TweenAlpha _iconProTweenAlpha;      // 图标透明度动画

    void Awake() {
        _goBreak = transform.Find("Break").gameObject;
        _goMake = transform.Find("Make").gameObject;

        GameObject weapon = transform.Find("WeaponUnion").gameObject;
        // The child is switched on before AddComponent so the WeaponUnion is added to an active
        // object, then switched off again until PopWin shows it.
        weapon.SetActive(true);

        _icon = weapon.transform.Find("Icon").GetComponent<TweenScale>();
        _iconProTween = weapon.transform.Find("IconPro").GetComponent<TweenScale>();
        _iconPro = _iconProTween.transform.GetComponent<UISprite>();
        _iconProTweenAlpha = weapon.transform.Find("IconPro").GetComponent<TweenAlpha>();

        _weaponUnion = weapon.AddComponent<WeaponUnion>();
        weapon.SetActive(false);

        // < 按钮事件 >
        GameObject breakClose = _goBreak.transform.Find("Close").gameObject;
        UIEventListener.Get(breakClose).onClick = ClickBreakClose;

        GameObject makeClose = _goMake.transform.Find("Close").gameObject;
        UIEventListener.Get(makeClose).onClick = ClickMakeClose;
    }
    /// <summary> 弹出界面
    /// </summary>
    /// <param name="data"> 武器数据 </param>
    /// <param name="byBreak"> 是否来自武器分解 </param>
    public void PopWin(WeaponData data, bool byBreak = false) {
        // Activating first means Awake, if it has not run yet, runs now and fills the cached
        // fields that the rest of PopWin reads.
        gameObject.SetActive(true);
        _data = data;

        _goBreak.SetActive(byBreak);
        _goMake.SetActive(!byBreak);

        _weaponUnion.gameObject.SetActive(true);
        _weaponUnion.refresh(data);

        // 图标
        _iconPro.spriteName = data.id.ToString();
        // A broken weapon uses the id with a "b" suffix, so id 1020007 gives the sprite name
        // 1020007b.
        if (data.isBroken)
            _iconPro.spriteName = data.id + "b";

        // Both panels' labels are filled whatever byBreak is, though only one panel is visible.
        RefreshBreak();
        RefreshMake();

        EventManager.GetInstance().dispath(EventKey.HandleModelCamera, false);

        PlayerIconTween();
    }
    // 点击关闭
    void ClickBreakClose(GameObject go) {
        CloseUI();
    }
    void ClickMakeClose(GameObject go) {
        CloseUI();
        GuiderLoadWeapon();
    }
    void CloseUI() {
        gameObject.SetActive(false);
        EventManager.GetInstance().dispath(EventKey.HandleModelCamera, true);
    }
    //角色动画
    void PlayerIconTween() {
        _iconProTween.transform.GetComponent<UISprite>().transitionTime = 0.2f;

        _icon.delay = 0f;
        _icon.PlayForward();
        _iconProTween.delay = 0f;
        _iconProTween.PlayForward();
        _iconProTweenAlpha.delay = 0f;
        _iconProTweenAlpha.PlayForward();
    }
    /// <summary>
    /// 分解后变化
    /// </summary>
    void RefreshBreak() {
        UILabel oldPower = _goBreak.transform.Find("OldPower").GetComponent<UILabel>();
        // The old and new figures use the same config base, level and extra value and differ only
        // in the bool passed to ComputeHuoLiZhi: false for the old one, true for the new.
        int oldHuoLiZhi = WeaponData.ComputeHuoLiZhi(_data.GetCfg().huoLiZhi, _data.levelNum, false, _data.GetCfg().extraHuoLiZhi);
        oldPower.text = oldHuoLiZhi.ToString();

        UILabel newPower = _goBreak.transform.Find("NewPower").GetComponent<UILabel>();
        int newHuoLiZhi = WeaponData.ComputeHuoLiZhi(_data.GetCfg().huoLiZhi, _data.levelNum, true, _data.GetCfg().extraHuoLiZhi);
        newPower.text = newHuoLiZhi.ToString();
    }
    /// <summary>
    /// 打造后变化
    /// </summary>
    void RefreshMake() {
        UILabel pow = _goMake.transform.Find("Power").GetComponent<UILabel>();
        pow.text = _data.powerValue.ToString();
    }

    /// <summary> 新手引导添加下一步 
    /// </summary>
    void GuiderLoadWeapon() {
        // The next guide step is sent only when GuiderManager.StepCheck accepts these arguments.
        if (GuiderManager.StepCheck(68, 1, 1)) {
            EventManager.GetInstance().dispath(EventKey.GuiderLoadMain);
        }
    }
}
