/*
 * Keeps the player's persistent counters as static fields that each mirror one PlayerPrefs key:
 * money, energy, an achievement tally, three item stocks, a level-skip count, and the strengthen
 * count and level. Every setter stores the value in its field and writes it to its key at once.
 * Every getter reloads from the key while the cached field is 0, so the first read after launch
 * picks up the saved value. Money and mEnergest also report each new value to TaskRecord. The
 * alias properties further down hold no state and read and write through these few properties.
 */
using UnityEngine;

public class Charge
{

    /// <summary>
    /// Cached money, where 0 means not yet loaded; a stored balance of 0 is therefore reread from
    /// PlayerPrefs on every get, which still returns 0.
    /// </summary>
    static int money = 0;
    public static int Money
    {
        set
        {
            money = value;
            // Reports the new absolute total, not the change, to TaskRecord under DataEnum.Money,
            // before the value is saved.
            TaskRecord.Instance.RecordData(TaskType.specsingle, (int)DataEnum.Money, money);
            PlayerPrefs.SetInt("mMoney", money);

            // The sound needs an AudioManger instance and at least one UIRoot, since it plays on
            // the object UIRoot.list[0].
            if (AudioManger.instance != null && showDropMusic)
            {
                AudioManger.instance.PlayGeneAudio(UIRoot.list[0].gameObject, AudioCfg.UISound.canEat);
            }
            // The flag is reset after every set, so clearing showDropMusic mutes only the next
            // change. For example, set it false and assign Money = 500: no sound plays, but the
            // following assignment sounds again.
            showDropMusic = true;
        }
        get
        {
            // Example: after launch money is 0. If "mMoney" holds 120, the first get loads and
            // caches 120, and later gets skip PlayerPrefs.
            if (money == 0)
            {
                money = PlayerPrefs.GetInt("mMoney", 0);
            }
            return money;
        }
    }

    public static bool showDropMusic = true;

    static int mPoint;

    static int mEnergy = 0;
    /// <summary>
    /// 体力
    /// </summary>
    public static int mEnergest
    {
        set
        {
            mEnergy = value;
            // Like Money, this reports the absolute energy value to TaskRecord, here under
            // DataEnum.Energe, but it plays no sound.
            TaskRecord.Instance.RecordData(TaskType.specsingle, (int)DataEnum.Energe, mEnergy);
            PlayerPrefs.SetInt("mEnergy", mEnergy);
        }
        get
        {
            if (mEnergy == 0)
            {
                mEnergy = PlayerPrefs.GetInt("mEnergy", 0);
            }
            return mEnergy;
        }
    }

    static int Gameachieve = 0;


    public static int GameachieveData
    {
        set
        {
            // Unlike Money and mEnergest, this setter reports nothing to TaskRecord; it only
            // writes the key "playergameachieve".
            Gameachieve = value;
            PlayerPrefs.SetInt("playergameachieve", Gameachieve);
        }
        get
        {
            if (Gameachieve == 0)
            {
                Gameachieve = PlayerPrefs.GetInt("playergameachieve", 0);
            }
            return Gameachieve;
        }
    }


    /// <summary>
    /// Backing caches for the item and skip counts below, each following the same rule that 0 means
    /// reload from its key.
    /// </summary>
    static int addYiLiao = 0;

    static int addRoket = 0;

    static int addshoulei = 0;

    static int addjumplevel = 0;

    /// <summary>
    /// 体力药剂增加次数
    /// </summary>
    public static int YiliaoNum
    {
        set
        {
            addYiLiao = value;
            PlayerPrefs.SetInt("mYiliaoNum", addYiLiao);
        }
        get
        {
            if (addYiLiao == 0)
            {
                addYiLiao = PlayerPrefs.GetInt("mYiliaoNum", 0);
            }
            return addYiLiao;
        }
    }

    public static int RocketNum
    {
        set
        {
            addRoket = value;
            PlayerPrefs.SetInt("mRocketNum", addRoket);
        }
        get
        {
            if (addRoket == 0)
            {
                addRoket = PlayerPrefs.GetInt("mRocketNum", 0);
            }
            return addRoket;
        }
    }

    public static int ShouleiNum
    {
        set
        {
            addshoulei = value;
            PlayerPrefs.SetInt("mShouleiNum", addshoulei);
        }
        get
        {
            if (addshoulei == 0)
            {
                addshoulei = PlayerPrefs.GetInt("mShouleiNum", 0);
            }
            return addshoulei;
        }
    }


    public static int jumplevelNum
    {
        set
        {
            addjumplevel = value;
            PlayerPrefs.SetInt("mjumplevelNum", addjumplevel);
        }
        get
        {
            if (addjumplevel == 0)
            {
                addjumplevel = PlayerPrefs.GetInt("mjumplevelNum", 0);
            }
            return addjumplevel;
        }
    }

    /// <summary>
    /// Each strengthen value has its own key, "mStrengthenNum" or "mStrengthenLevel", so the two
    /// are saved and loaded independently.
    /// </summary>
    static int strenthenNum = 0;
    /// <summary>
    /// 强化的次数
    /// </summary>
    public static int strenthenedNum
    {
        set
        {
            strenthenNum = value;
            PlayerPrefs.SetInt("mStrengthenNum", strenthenNum);
        }
        get
        {
            if (strenthenNum == 0)
            {
                strenthenNum = PlayerPrefs.GetInt("mStrengthenNum", 0);
            }
            return strenthenNum;
        }
    }

    static int strenthenLevel = 0;
    /// <summary>
    /// 强化的等级
    /// </summary>
    public static int strenthenLevel_
    {
        set
        {
            strenthenLevel = value;
            PlayerPrefs.SetInt("mStrengthenLevel", strenthenLevel);
        }
        get
        {
            if (strenthenLevel == 0)
            {
                strenthenLevel = PlayerPrefs.GetInt("mStrengthenLevel", 0);
            }
            return strenthenLevel;
        }
    }

    // 同一个数值在各处调用里的其他名字：金币 Money，能量 mEnergest，道具数量，成就点，强化等级与剩余次数
    public static int coin { get { return Money; } set { Money = value; } }
    /// <summary>
    /// Because each alias calls its target property, writing gold = 10 runs the whole Money setter:
    /// the save, the TaskRecord report and the drop sound.
    /// </summary>
    public static int gold { get { return Money; } set { Money = value; } }
    public static int Gold { get { return Money; } set { Money = value; } }
    public static int cash { get { return Money; } set { Money = value; } }
    public static int pearl { get { return Money; } set { Money = value; } }
    public static int silverNum { get { return Money; } set { Money = value; } }
    public static int diamondNum { get { return Money; } set { Money = value; } }
    public static int m_coinNums { get { return Money; } set { Money = value; } }
    public static int realmoney { get { return Money; } set { Money = value; } }
    public static int energy { get { return mEnergest; } set { mEnergest = value; } }
    public static int goldBuyenergy { get { return mEnergest; } set { mEnergest = value; } }
    public static int Diamond { get { return mEnergest; } set { mEnergest = value; } }
    public static int realenergy { get { return mEnergest; } set { mEnergest = value; } }
    public static int shoulei { get { return ShouleiNum; } set { ShouleiNum = value; } }
    public static int shouleiCharge { get { return ShouleiNum; } set { ShouleiNum = value; } }
    public static int wujinShoulei { get { return ShouleiNum; } set { ShouleiNum = value; } }
    /// <summary>
    /// a, aa and aaa map to ShouleiNum, RocketNum and YiliaoNum, in that order.
    /// </summary>
    public static int a { get { return ShouleiNum; } set { ShouleiNum = value; } }
    public static int rocket { get { return RocketNum; } set { RocketNum = value; } }
    public static int rocketCharge { get { return RocketNum; } set { RocketNum = value; } }
    public static int wujinRpg { get { return RocketNum; } set { RocketNum = value; } }
    public static int aa { get { return RocketNum; } set { RocketNum = value; } }
    public static int medical { get { return YiliaoNum; } set { YiliaoNum = value; } }
    public static int yiliaoCharge { get { return YiliaoNum; } set { YiliaoNum = value; } }
    public static int wujinYiliao { get { return YiliaoNum; } set { YiliaoNum = value; } }
    public static int aaa { get { return YiliaoNum; } set { YiliaoNum = value; } }
    public static int jumplevel { get { return jumplevelNum; } set { jumplevelNum = value; } }
    public static int achieve { get { return GameachieveData; } set { GameachieveData = value; } }
    public static int AllConsum { get { return GameachieveData; } set { GameachieveData = value; } }
    /// <summary>
    /// mCurChargeIndex shares the achievement key, and SelectChargeIndex shares the
    /// strengthen-level key, so writing either one overwrites that saved value.
    /// </summary>
    public static int mCurChargeIndex { get { return GameachieveData; } set { GameachieveData = value; } }
    public static int lv { get { return strenthenLevel_; } set { strenthenLevel_ = value; } }
    public static int playerGuanqiaLV { get { return strenthenLevel_; } set { strenthenLevel_ = value; } }
    public static int SelectChargeIndex { get { return strenthenLevel_; } set { strenthenLevel_ = value; } }

    /// <summary>
    /// 制作或升星音效播放时清除
    /// </summary>
    public static bool isCharging;
    /// <summary>
    /// 引导发放的手雷、医疗包、火箭弹: the level's gift counts, which the HUD's buttons spend first
    /// </summary>
    public static int ThrowFrag { get { return gl.shouleiGiftNum; } set { gl.shouleiGiftNum = value; } }
    /// <summary>
    /// Like ThrowFrag above, UseMedical and CDRock forward straight to fields on gl and write no
    /// PlayerPrefs key.
    /// </summary>
    public static int UseMedical { get { return gl.yiliaoGiftNum; } set { gl.yiliaoGiftNum = value; } }
    public static int CDRock { get { return gl.rocketGiftNum; } set { gl.rocketGiftNum = value; } }
    /// <summary>
    /// 引导回退步骤时清零的奖励
    /// </summary>
    public static int FreeCleanReward, GoldCleanReward, DiaCleanReward;
}
