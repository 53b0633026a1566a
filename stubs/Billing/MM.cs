// Stand-in for MM, the China Mobile SMS payment SDK's bridge: records the product asked for and answers unpaid through MMSDK.paycode; only a test's own call (PayNextForTest) makes it answer paid.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MM
{
    // Product codes: the PayType names that MMSDK.paycode grants by.
    public const string COIN_2 = "rmb6Gold", COIN_4 = "rmb10Gold", COIN_6 = "rmb15Gold", COIN_8 = "rmb30Gold";
    public const string ENG_1 = "rmb6Energy", ENG_2 = "rmb10Energy", ENG_3 = "rmb15Energy", ENG_4 = "rmb30Energy";
    public const string buyTSCZGift = "czLB", buyDayGift = "cjDJLB", buyXingyouGift = "thSilver", buyJishouliuGift = "thGold";
    public const string PCODE_BUY_GOLDPACKAGE = "thGold", PCODE_BUY_YINPACKAGE = "thSilver", PCODE_BUY_ENERGYPACKAGE = "energyLB";
    public const string GoldGift = "thGold", YinGift = "thSilver", PropGift = "cjDJLB";

    // The product of the last Buy; MMSDK.paycode grants by it.
    public static string code;

    // The stand-in's own record of the products asked for and the events sent, for tests to read.
    public static readonly List<string> Bought = new List<string>();
    public static readonly List<string> Events = new List<string>();

    private static bool payNext;

    static MM()
    {
        Engine.OnReset += () => { code = null; payNext = false; Bought.Clear(); Events.Clear(); };
    }

    // TEST HOOK of the stand-in, for tests only: the next Buy answers paid ("0|code"). Nothing else answers paid.
    public static void PayNextForTest() { payNext = true; }

    // Asks for the product; the answer comes on the next frame to paycode(string) on the object that holds the
    // game's MMSDK handler, as the SDK's UnitySendMessage would send it: "0|code" paid, "1|code" not paid.
    public static void Buy(string paycode)
    {
        code = paycode;
        Bought.Add(paycode);
        string result = (payNext ? "0|" : "1|") + paycode;
        payNext = false;
        foreach (MonoBehaviour b in Engine.Behaviours)
        {
            if (b && b.GetType().Name == "MMSDK")
            {
                b.StartCoroutine(Answer(b.gameObject, result));
                return;
            }
        }
    }

    private static IEnumerator Answer(GameObject handler, string result)
    {
        yield return null;
        if (handler) handler.SendMessage("paycode", result);
    }

    // No device here: no channel id, version or SIM operator to read.
    public static string getAppid() { return null; }
    public static string getAPKVersionName() { return null; }
    public static int getImsi() { return 0; }

    public static void onEvent(string a, string b, string c, string d, string e)
    {
        Events.Add(string.Join(",", new[] { a, b, c, d, e }));
    }

    public static void ExitGame() { Application.Quit(); }
}
