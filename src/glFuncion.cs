/*
 * Static helpers for gameplay: hiding an object's renderers and colliders, resetting gl's
 * per-level state, converting and measuring positions, starting or stopping audio, and granting
 * the contents of bought packages. Init is most tied to gl: it rewrites a long list of gl fields
 * to their start-of-level values, touches UnityEngine.Time and StoryData, and ends by calling
 * ClearShootState. The package methods add weapons and props through PlayerWeaponDataManager and
 * PropData and raise Charge balances.
 */
using UnityEngine;
using LitJson;

public class glFuncion
{
    //隐藏对象
    public static void Hide(GameObject go, bool isShow)
    {
        // Passing true includes inactive children, so parts that are switched off now are updated
        // too and show the right state when reactivated. Only renderers and colliders change; the
        // GameObjects stay active and their scripts keep running.
        Renderer[] rList = go.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer r in rList)
        {
            r.enabled = isShow;
        }

        Collider[] cList = go.GetComponentsInChildren<Collider>(true);
        foreach (Collider c in cList)
        {
            c.enabled = isShow;
        }
    }
    //数据初始化
    public static void Init()
    {
        // Resets gl's per-level fields to their starting values. It leaves the PlayerPrefs-backed
        // properties, the endless-mode fields and damagePropCount untouched, so those keep their
        // values across calls.
        gl.C_THRESHOLD = gl.old_C_THRESHOLD;
		gl.AUTO_AIM = false;
        gl.shooting = false;
		gl.shootCleared = false;
        gl.autoAimReady = false;
        gl.autoAimLocked = false;
        gl.bolm2_can_jump = false;
		gl.visionActive = false;
		gl.damageReceived = false;
		gl.TOUCH_LADDER = false;
		gl.visionReceived = false;
        gl.visionPropCount = 0;
        gl.damageActive = false;
        gl.firstAidPropCount = 0;
        gl.firstAidReceiveShow = false;
        gl.shootHold = false;
        gl.hurtScreen = false;
        gl.boss11Work = false;
        gl.is_game = false;
        gl.ENALB = false;
        gl.TO_POINT = false;
        gl.big_move = false;
        gl.legal_drop = false;
        gl.expGained = 0;
        gl.expBonus = 0;
        gl.collect = false;
        gl.PlayerHasDie = false;
        gl.shotCount = 0;
        gl.hitCount = 0;
        gl.headshotCount = 0;
        gl.missCount = 0;
        gl.damageDealt = 0.0f;
        gl.damageTaken = 0.0f;
        gl.killNormalCount = 0;
        gl.killEliteCount = 0;
        gl.killBossCount = 0;
        gl.rescueCount = 0;
        gl.playTime = 0.0f;

        // This reads sniperMode as it stands when Init runs, so the level's mode must be set
        // before the call.
        if (gl.sniperMode)
        {
            gl.viewRange = 40.0f;
        }
        else
        {
            gl.viewRange = 300.0f;
        }
		// Here Time is UnityEngine.Time, because the level clock is reached only as gl.Time; a
		// scale of 1 restores normal speed after any lowered scale left by the last level.
		Time.timeScale = 1.0f;

        gl.killCount = 0;
        gl.IS_WEAPON_UPGRADE_FIRST_RUN = true;
        gl.is_on_enable_drag = false;
        gl.WARNING = false;
        gl.FrameEveryOne = 0;
		gl.reviveCount = 0;
		gl.failReason = 0;
        gl.hurtCount = 0;
        gl.hostageMode = false;
        gl.ChargeAllFree = false;
        StoryData.step = 0;
        gl.firstEnter = true;
        gl.preScene = false;
        gl.lastStoryIndex = -1;
        gl.lastLoad = true;
        gl.storyCommon = false;
        gl.mapClothes = false;
        gl.bossAppeared = false;
        gl.bossDead = false;
        gl.endPoint = false;
        // Differs from the field's starting value of 0.
        gl.bossType = 8;
        gl.tequanEffect = false;
        gl.begin = false;
        gl.shootHold = false;
        gl.shooting = false;
        gl.enableDrag = false;
        gl.enableDrag2 = false;
        gl.enableDrag3 = false;
        gl.igniterAttached = false;
        gl.igniteCount = -1;
        // shootCleared was set to false at the top, so after this call it ends true, while
        // shooting and shootHold are already false by this point.
        glFuncion.ClearShootState();
        gl.gear = true;
        gl.gogoReady = true;
        // Each level starts with a full clock, in play, and free to shoot.
        gl.Time = 300f;
        gl.basePanelState = 0;
        gl.isAllowShoot = true;
    }

    public static void DDLog(string sss)
    {
    }

    public static float distance(Transform a, Transform b)
    {
        float d = Mathf.Abs(Vector3.Distance(a.position, b.position));
        return d;
    }

    //世界坐标转ui坐标
    public static Vector3 WorldToUI(Vector3 v)
    {
        // Projects through the main camera to the screen, then back out through the UI camera; z
        // is set to 0 so the result carries no depth.
        Vector3 V2 = UnityEngine.Camera.main.WorldToScreenPoint(v);
        Vector3 Vr = UICamera.mainCamera.ScreenToWorldPoint(V2);
        Vr.z = 0;
        return Vr;
    }

    public static float FindAngle(Vector3 from, Vector3 to, Vector3 up)
    {
        if (to == Vector3.zero)
        {
            return 0f;
        }
        // Vector3.Angle gives 0 to 180 degrees with no sign, and the cross product along up
        // supplies the sign. From (0,0,1) to (1,0,0) with up (0,1,0), the cross is (0,1,0), so the
        // result is +90 degrees, returned as about +1.571 radians; swapping the two gives -1.571.
        // Mathf.Sign of 0 is 1, so opposite vectors give +π.
        float angle = Vector3.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);
        angle *= Mathf.Sign(Vector3.Dot(cross, up));
        angle *= Mathf.Deg2Rad;
        return angle;
    }

    public static void PlayJumpNumFun(GameObject target, bool bPlay = true, string playName = null, bool loop = true)
    {
        // Does nothing at all while no AudioManger instance exists; false stops the audio on
        // target, and playName is used only when playing.
        if (AudioManger.Instance == null) return;
        if (bPlay)
        {
            AudioManger.Instance.PlayGeneAudio(target, playName, loop, false, 1f, false);
        }
        else
        {
            AudioManger.Instance.StopGeneAudio(target);
        }
    }

    public static void ClearShootState()
    {
        // The checks do not change the outcome: any input ends with shooting, shootHold and
        // shootContinuous false and shootCleared true.
        if (gl.shooting)
        {
            gl.shooting = false;
        }
        if (gl.shootHold)
        {
            gl.shootHold = false;
        }
        if (!gl.shootCleared)
        {
            gl.shootCleared = true;
        }
        if (gl.shootContinuous)
        {
            gl.shootContinuous = false;
        }
    }
    public static void ClearGiftProp()
    {
        // Zeroes all three gift counts, including damagePropCount, which Init does not clear.
        gl.damagePropCount = 0;
        gl.firstAidPropCount = 0;
        gl.visionPropCount = 0;
    }
    public static void BuyGoldPackage(bool needShow = true)
    {
        TuisongData.cpm = 1;
        // Entry 0 of yellowBoxIds is the weapon, and entries 1 to 3 are props whose amounts come from the
        // same positions in yellowBoxNums.
        PlayerWeaponDataManager.GetInstance().BuyAndLoadWeapon(ShopBuyPackageWin.yellowBoxIds[0], WeaponData.LoadPos.main);
        PropData.AddToPlayer(ShopBuyPackageWin.yellowBoxIds[1], ShopBuyPackageWin.yellowBoxNums[1]);
        PropData.AddToPlayer(ShopBuyPackageWin.yellowBoxIds[2], ShopBuyPackageWin.yellowBoxNums[2]);
        PropData.AddToPlayer(ShopBuyPackageWin.yellowBoxIds[3], ShopBuyPackageWin.yellowBoxNums[3]);

        Charge.Money += 100000;

        // With needShow false, the items are still granted, just not shown.
        if (needShow)
        {
            ArsenalShowWeapon.ShowGoldPackageWeapons();
        }
    }
    public static void BuyEnergyPackage()
    {
        TuisongData.ࠅ = 1;
        Charge.mEnergest += 20000;
        Charge.Money += 50000;

        // Unlike the other two packages, this one grants no weapon or props and always shows the
        // toast.
        Helper.ToastShow("恭喜获得能量值礼包！");
    }
    public static void BuyYinPackage(bool isShow = true)
    {
        TuisongData.ࠏ = 1;

        // Same layout as the gold package: entry 0 is the weapon, and 1 to 3 pair with redBoxNums.
        PlayerWeaponDataManager.GetInstance().BuyAndLoadWeapon(ShopBuyPackageWin.redBoxIds[0], WeaponData.LoadPos.main);
        PropData.AddToPlayer(ShopBuyPackageWin.redBoxIds[1], ShopBuyPackageWin.redBoxNums[1]);
        PropData.AddToPlayer(ShopBuyPackageWin.redBoxIds[2], ShopBuyPackageWin.redBoxNums[2]);
        PropData.AddToPlayer(ShopBuyPackageWin.redBoxIds[3], ShopBuyPackageWin.redBoxNums[3]);

        Charge.Money += 30000;

        if (isShow)
        {
            ArsenalShowWeapon.ShowYinPackageWeapons();
        }
    }
}
