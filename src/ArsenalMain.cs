/*
 * Shows the main and back equipped weapons and lets the player swap them or ask to replace one.
 * Awake adds a WeaponUnion to each slot and wires the buttons, and refreshUI reloads both slots
 * from PlayerWeaponDataManager by load position. Closing plays the panel's TweenPosition in
 * reverse; when it finishes, the parent is hidden and KEY_INIT_WEAPON_MESSAGE is dispatched.
 */
using UnityEngine;

public class ArsenalMain : MonoBehaviour
{
    public GameObject mGunModel;
    WeaponUnion mainWeaponUnion;
    WeaponUnion backWeaponUnion;
    void Awake()
    {
        mGunModel = GameObject.Find("GunModel");

        GameObject replaceEvent = transform.Find("ReplaceBut").gameObject;
        UIEventListener.Get(replaceEvent).onClick = replaceMainBack;

        mainWeaponUnion = transform.Find("MainWeapon").gameObject.AddComponent<WeaponUnion>();
        UIEventListener.Get(mainWeaponUnion.transform.Find("Replace/bg").gameObject).onClick = replaceMain;

        backWeaponUnion = transform.Find("BackWeapon").gameObject.AddComponent<WeaponUnion>();
        UIEventListener.Get(backWeaponUnion.transform.Find("Replace/bg").gameObject).onClick = replaceBack;

        UIEventListener.Get(transform.Find("CloseBtn").gameObject).onClick = ClickCloseBtn;
    }

    public void refreshUI()
    {
        refreshWeapon(WeaponData.LoadPos.main, mainWeaponUnion);
        refreshWeapon(WeaponData.LoadPos.back, backWeaponUnion);
    }

    /// <summary>
    /// clean runs first so that an empty slot doesn't keep showing the previous weapon; refresh
    /// gets flag -1 for this view.
    /// </summary>
    void refreshWeapon(WeaponData.LoadPos loadPos, WeaponUnion weaponUnion)
    {
        WeaponData data = PlayerWeaponDataManager.GetInstance().getWeapon(loadPos);
        weaponUnion.clean();
        if (data != null)
        {
            weaponUnion.refresh(data, -1);
        }
    }

    void replaceMainBack(GameObject go)
    {
        // Swaps only when both slots hold a weapon, then reloads both slots from the manager.
        if (mainWeaponUnion.getWeaponData() == null || backWeaponUnion.getWeaponData() == null)
        {
            return;
        }

        PlayerWeaponDataManager.GetInstance().exchangeWeaponPos();
        refreshWeapon(WeaponData.LoadPos.main, mainWeaponUnion);
        refreshWeapon(WeaponData.LoadPos.back, backWeaponUnion);
    }

    void replaceMain(GameObject dd)
    {
        WeaponData mainWeapon = PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.main);
        if (mainWeapon != null)
        {
            // The main and back buttons send the same event with no data and flag 0; nothing is
            // sent when the slot is empty.
            EventManager.GetInstance().dispath(EventKey.ARSENAL_REPLACE_WEAPON_EVENT, null, 0);
        }
    }

    void replaceBack(GameObject dd)
    {
        WeaponData backWeapon = PlayerWeaponDataManager.GetInstance().getWeapon(WeaponData.LoadPos.back);
        if (backWeapon != null)
        {
            EventManager.GetInstance().dispath(EventKey.ARSENAL_REPLACE_WEAPON_EVENT, null, 0);
        }
    }

    void ClickCloseBtn(GameObject click)
    {
        AudioManger.isCancel = false;
        TweenPosition tp = GetComponent<TweenPosition>();
        // Clearing onFinished first stops earlier HideWin callbacks from piling up, and the
        // position is set to tp.from before the reverse play starts.
        tp.onFinished.Clear();
        transform.localPosition = tp.from;
        tp.PlayReverse();
        EventDelegate.Add(tp.onFinished, HideWin);
        if (AudioManger.AudioInstance != null)
        {
            AudioManger.AudioInstance.PlayGeneAudio(this.gameObject, AudioCfg.UISound.CLICK_BACK0, false, false, 1.0f, false);
        }
    }

    void HideWin()
    {
        transform.parent.gameObject.SetActive(false);
        EventManager.GetInstance().dispath(EventKey.KEY_INIT_WEAPON_MESSAGE, null, 0);
    }
}
