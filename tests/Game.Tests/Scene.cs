// The tests' shared helper: a fresh engine for each test, and the objects a scene would hold.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    public static readonly string[] Scenes = { "MainLoading", "UIMain", "GameLoading", "GameToMain",
        "level1_1", "level1_2", "level1_3", "level1_4", "level1_5", "level1_6", "level1_7", "level1_8",
        "level2_1", "level2_2", "level2_3", "level2_4", "level2_5", "level2_6", "level2_7", "level2_8",
        "wujin101", "wujin102", "wujin_jiangli" };   // the endless battles at 20 and 21, where init.Awake picks their layouts

    protected GameTest()
    {
        Engine.SceneNames.Clear();
        Engine.SceneNames.AddRange(Scenes);
        Engine.DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests");
        Engine.PersistentDataPath = System.IO.Path.Combine(Engine.DataPath, "persistent");
        Engine.StreamingAssetsPath = System.IO.Path.Combine(Engine.DataPath, "StreamingAssets");
        Engine.Reset();
    }

    public virtual void Dispose() { Engine.Reset(); }

    /// <summary>A new object under parent (or at the root), with the given components.</summary>
    protected static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>Gives go what a rocket soldier holds: its animators, its effect children and its body box tagged "enemy".</summary>
    protected static AIRocket RocketMan(GameObject go)
    {
        Make("ColliderBody", go, typeof(BoxCollider)).tag = "enemy";
        go.AddComponent<Animator>();
        go.AddComponent<RocketAnimator>();
        AIRocket ai = go.AddComponent<AIRocket>();
        ai.muzzleFlashFront = Make("muzzle", go);
        ai.RedEfect = Make("red", go);
        ai.PurpleEfect = Make("purple", go);
        ai.GreenEfect = Make("green", go);
        ai.GoldEfect = Make("gold", go);
        return ai;
    }

    /// <summary>A fresh launch for these singletons: their instances start over, built anew on first use.</summary>
    protected static void ForgetSingletons(params Type[] types)
    {
        foreach (Type t in types)
            foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
                if (f.FieldType == t) f.SetValue(null, null);
    }

    /// <summary>Registers the shortfall prompt's prefab "CommonPop" (ComDialog) with the children it looks up.</summary>
    protected static void RegisterCommonPop()
    {
        GameObject pop = new GameObject("CommonPop");
        GameObject view = Make("View", pop, typeof(TweenScale));
        foreach (string button in new[] { "BuyBtn", "ConformBtn", "CancelBtn" }) Make(button, view);
        Make("Title", view, typeof(UILabel));
        GameObject notEnough = Make("NotEnoughView", view);
        Make("IfBuy", notEnough, typeof(UILabel));
        Make("NotEnough", notEnough, typeof(UILabel));
        Make("PropUnion", notEnough);
        Engine.RegisterPrefab("CommonPop", pop);
    }

    /// <summary>Registers the tutorial overlay's prefab "Guider" (GuiderBehavior) with the children it looks up.</summary>
    protected static void RegisterGuider()
    {
        GameObject prefab = new GameObject("Guider");
        foreach (string c in new[] { "TeXie", "UIArrow", "ModelArrow" }) Make(c, prefab);
        Make("Tween", prefab.transform.Find("ModelArrow").gameObject, typeof(TweenPosition));
        Make("Words", Make("GuiderRole", prefab), typeof(UILabel));
        foreach (string c in new[] { "Medical", "Rocket", "BackWeapon", "Frag", "Handle" }) Make(c, prefab, typeof(TweenPosition));
        Make("Cover", prefab, typeof(UISprite));
        Make("Camera", prefab, typeof(Camera));
        Engine.RegisterPrefab("Guider", prefab);
    }

    /// <summary>Builds the objects at these paths under root, each spec "a/b:UILabel,TweenScale" adding its components.</summary>
    protected static GameObject Tree(GameObject root, params string[] specs)
    {
        foreach (string spec in specs)
        {
            string[] parts = spec.Split(':');
            GameObject at = root;
            foreach (string name in parts[0].Split('/'))
            {
                Transform child = at.transform.Find(name);
                at = child != null ? child.gameObject : Make(name, at);
            }
            if (parts.Length > 1)
                foreach (string c in parts[1].Split(','))
                    at.AddComponent(Type.GetType(c + ", Stubs") ?? Type.GetType("UnityEngine." + c + ", Stubs") ?? Type.GetType(c + ", Game"));
        }
        return root;
    }

    /// <summary>
    /// The main menu scene (UIMain): the UI root with its bars and buttons, the hidden mode picker and arsenal, the 3D props the
    /// menu looks up, and UI_MainAnim on "3DCamera", woken. panels adds the caller's real panels under the UI root before it
    /// wakes; the profile, shop and endless panels it leaves out stand there empty (the shop and endless panels hidden), and
    /// the level select is wired only where it adds one.
    /// </summary>
    protected static UI_MainAnim MainMenuScene(Action<GameObject> panels = null)
    {
        Tree(Make("GunModel", null, typeof(UIGunModelManager)), "0", "3");
        Make("men", null, typeof(Animator));
        Make("propUV", null, typeof(Renderer));
        GameObject root = Make("UI Root");
        root.SetActive(false);
        root.AddComponent<UIRoot>();
        Tree(root, "Camera:Camera", "GlobalBG:UISprite,TweenAlpha", "logo:UITexture,TweenScale", "shangLoad:UITexture,TweenPosition", "xiaLoad:UITexture,TweenPosition", "logoLight",
            "GlobalTop:TweenPosition", "GlobalTop/realmoneyNum:UILabel", "GlobalTop/realenergyNum:UILabel", "GlobalTop/globalTitle:UISprite",
            "GlobalTop/globalMoneyAdd", "GlobalTop/globalEnergyAdd", "GlobalTop/globalControl", "GlobalTop/globalExit",
            "GlobalBottom:TweenPosition", "GlobalBottom/gotoLevel", "GlobalBottom/gotoMain", "GlobalBottom/gotoShop", "GlobalBottom/gotoTask/Red", "GlobalBottom/gotoArsenal/Red",
            "GlobalBottom/mainSel:UISprite", "GlobalBottom/arsenalSel:UISprite", "GlobalBottom/shopSel:UISprite", "GlobalBottom/propBG", "GlobalBottom/superProp", "GlobalBottom/moreButton:UISprite",
            "LotteryPanel/energyBG:TweenRotation", "LotteryPanel/moneyBG:TweenRotation", "blackBGPanel",
            "ShowWeapon/Weapon:TweenScale", "ShowWeapon/title:TweenScale", "ShowWeapon/bg", "Arsenal/Main", "SelectModelPanel/left:TweenRotation", "SelectModelPanel/right:TweenRotation");
        Transform ui = root.transform;
        ui.Find("SelectModelPanel").gameObject.AddComponent<UI_SelectModel>();
        panels?.Invoke(root);
        Tree(root, "PlayerPanel", "ShopPanel", "WujinPanel");
        foreach (string hidden in new[] { "SelectModelPanel", "Arsenal", "ShopPanel", "WujinPanel" }) ui.Find(hidden).gameObject.SetActive(false);

        GameObject cam = Make("3DCamera");
        cam.SetActive(false);
        cam.AddComponent<Animator>();
        UI_MainAnim menu = cam.AddComponent<UI_MainAnim>();
        menu.uiCamera = ui.Find("Camera").GetComponent<Camera>();
        menu.logoLight = ui.Find("logoLight").gameObject;
        menu.GlobalTop = ui.Find("GlobalTop").gameObject;
        menu.GlobalBottom = ui.Find("GlobalBottom").gameObject;
        menu.playerPanel = ui.Find("PlayerPanel").gameObject;
        menu.levelPanel = ui.Find("LevelPanel")?.gameObject;
        menu.levelBottom = ui.Find("LevelPanel/LeveBottomPanel/LevelBottom")?.gameObject;
        menu.shopPanel = ui.Find("ShopPanel").gameObject;
        menu.arsenalPanel = ui.Find("Arsenal").gameObject;
        menu.WujinPanel = ui.Find("WujinPanel").gameObject;
        menu.SelectModelPanel = ui.Find("SelectModelPanel").gameObject;
        menu.blackBGPanel = ui.Find("blackBGPanel").gameObject;
        menu.showWeaponPanel = ui.Find("ShowWeapon").gameObject.AddComponent<ArsenalShowWeapon>();
        menu.clickPrefab = new GameObject("click", typeof(AdjustEffectRQ));
        root.SetActive(true);
        cam.SetActive(true);
        return menu;
    }

    /// <summary>Registers the enemies' health-bar prefab "BloodBar" (UIManage.bloodBarTemplate) with the children it looks up.</summary>
    protected static GameObject RegisterBloodBar()
    {
        GameObject bar = Tree(new GameObject("BloodBar"), "Type:UISprite", "Type/Time:UISprite", "Detail/tip:UILabel", "Detail/Name:UILabel", "Detail/Level:UILabel",
            "Detail/Type:UISprite", "Detail/Bar:UISprite", "Detail/BarEx:UISprite", "Detail/Time:UISprite", "Detail/Bg:UISprite");
        Engine.RegisterPrefab("BloodBar", bar);
        return UIManage.bloodBarTemplate = bar;
    }

    /// <summary>The level scene as AIFactory finds it: init (level 01), the player, the health-bar prefab and a rocket man (returned) for every kind.</summary>
    protected static AIRocket RocketLevel()
    {
        init level = Make("init").AddComponent<init>();
        level.enabled = false;
        level.LevelIndex = "01";
        Make("Player").tag = "Player";
        Make("PlayerBody").tag = "PlayerBody";
        RegisterBloodBar();
        GameObject man = new GameObject("AIRocketPrefab");
        Engine.RegisterPrefab("AIRocketPrefab", man);
        AIRocket rocket = RocketMan(man);
        man.AddComponent<AIGun>();
        man.AddComponent<EnemyHUD>().HUDTarget = Make("head", man).transform;
        AIFactory factory = Make("AIFactory").AddComponent<AIFactory>();
        factory.AIPrefabs = new GameObject[7];
        for (int i = 0; i < 7; i++) factory.AIPrefabs[i] = man;
        factory.BloodSplatters = Make("blood");
        return rocket;
    }
}
