/*
 * Shows the weapons the player has just received, one at a time. The static methods clear and
 * refill the shared needShow list from weapon ids, then dispatch UIShowGetWeapons. The component
 * instance listens for that event, shows the first queued weapon and removes it. Each click on the
 * background either dispatches the event again for the next weapon or, once the list is empty,
 * hides the window and sends HandleModelCamera with true.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>  组合武器显示组件
/// </summary>
public class ArsenalShowWeapon : MonoBehaviour{

    /// <summary>
    /// This list is shared by every instance and every caller, so a new Show call discards any
    /// weapons still waiting from an earlier one.
    /// </summary>
    public static List<WeaponData> needShow = new List<WeaponData>();  // 显示武器列表

    public static void ShowGoldPackageWeapons()//显示金包开包结果
    {
        CleanNeedShowWeapon();
        AddShowWeaponById(1020007);
        EventManager.GetInstance().dispath(EventKey.UIShowGetWeapons);
    }
    public static void ShowYinPackageWeapons()//显示银包开包结果
    {
        CleanNeedShowWeapon();
        AddShowWeaponById(1020002);
        EventManager.GetInstance().dispath(EventKey.UIShowGetWeapons);
    }
    public static void ShowWeapons(List<int> weapons) 
    {
        CleanNeedShowWeapon();
        for (int index = 0; index < weapons.Count; index++)
        {
            AddShowWeaponById(weapons[index]);
        }
        EventManager.GetInstance().dispath(EventKey.UIShowGetWeapons);
    }
    public static void AddShowWeaponById(int id) 
    {
        // An id with no weapon data is dropped silently. If every id is dropped, the event still
        // fires, and ShowGetWeapons then plays its sound but shows nothing.
        var weaponData =PlayerWeaponDataManager.GetInstance().getWeaponById(id);
        if (weaponData != null)
        {
            needShow.Add(weaponData);
        }
    }
    public static void CleanNeedShowWeapon() 
    {
        needShow.Clear();
    }

    WeaponData _data;

    WeaponUnion _weaponUnion;   // weaponUnion
    
    TweenScale _tweenScaleWeapon;// 调屏动画
    TweenScale _tweenScaleTitle;// 调屏动画
    
    public void Awake() {
        GameObject weapon = transform.Find("Weapon").gameObject;
        _weaponUnion = weapon.AddComponent<WeaponUnion>();
        _tweenScaleWeapon = weapon.GetComponent<TweenScale>();
        _tweenScaleTitle = transform.Find("title").GetComponent<TweenScale>();
        // The listener exists only after this Awake has run, so dispatches made before that reach
        // no window.
        EventManager.GetInstance().addEvent(EventKey.UIShowGetWeapons, ShowGetWeapons);
        UIEventListener.Get(transform.Find("bg").gameObject).onClick = CloseWin;
    }

    void OnDestroy() {
        EventManager.GetInstance().removeEvent(EventKey.UIShowGetWeapons, ShowGetWeapons);
    }
    
    // 显示所有获得的武器
    void ShowGetWeapons(object param, int key) {
        if (AudioManger.instance != null)
            AudioManger.instance.PlayGeneAudio(gameObject,AudioCfg.UISound.GetWeapon);
        if (needShow != null && needShow.Count >= 1)
        {
            ShowWeapon(needShow[0]);
            // Each dispatch consumes one entry. With three weapons queued, the first dispatch
            // shows weapon one, the next two background clicks show weapons two and three, and a
            // fourth click closes.
            needShow.RemoveAt(0);

            // The model camera is sent false each time a weapon is shown; true is sent only on the
            // final close in CloseWin.
            EventManager.GetInstance().dispath(EventKey.HandleModelCamera, false);
        }
    }

    /// <summary> 显示武器信息
    /// </summary>
    public void ShowWeapon(WeaponData data)
    {  
        gameObject.SetActive(true);
        _weaponUnion.refresh(data);
        _data = data;

        _tweenScaleWeapon.delay = 0f;
        _tweenScaleWeapon.PlayForward();

        _tweenScaleTitle.delay = 0f;    
        _tweenScaleTitle.PlayForward();
    }

    void CloseWin(GameObject go) {
        if (needShow.Count > 0)
        {
            EventManager.GetInstance().dispath(EventKey.UIShowGetWeapons);
        }
        else
        {
            EventManager.GetInstance().dispath(EventKey.HandleModelCamera, true);
            gameObject.SetActive(false);
        }
    }
}
