// The tests' shared helper: a fresh engine for each test, and the objects a scene would hold.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    public static readonly string[] Scenes = { "MainLoading", "UIMain", "GameLoading", "GameToMain", "wujin101", "wujin102", "wujin_jiangli" };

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
}
