/*
 * Keeps the player's level progress as one shared instance: the selected level, which levels are
 * open, the task stars per difficulty, the difficulty unlock states and the per-level rewards.
 * GetInstance makes a default on first use, and readLoaclData swaps in the saved copy when there
 * is one, so references taken before it go stale. SaveData first promotes difficulties whose
 * chapter has enough stars, then hands the whole object to LocalDataManager. Stars are counted
 * from levelTask, where each level's nine slots hold three per difficulty at the offset
 * GetDifficulty gives.
 */
using UnityEngine;

/// <summary>
/// 关卡数据: 选关状态, 关卡解锁, 各难度的任务结果(星), 难度解锁与关卡奖励; 整体经 LocalDataManager 存档
/// </summary>
[System.Serializable]
public class LevelDataManager {
    public enum levelDifficulty {
        normal = 0,     // 普通
        hard,           // 炼狱
        nightmare,      // 噩梦
    }

    public const int chapterNum = 3;    // 章节数
    public const int levelNum = 8;      // 每章关卡数
    public const int hardNeedStar = 12;     // 本章星数达到后炼狱可解锁
    public const int emengNeedStar = 36;    // 本章星数达到后噩梦可解锁

    private static LevelDataManager instance;
    public static LevelDataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new LevelDataManager();
        }
        return instance;
    }

    public int levelIndex;                  // 当前章节
    public int levelInfo;                   // 当前章节内的关卡
    public levelDifficulty levelDiff = levelDifficulty.normal;
    public int selectID;                    // 选中的关卡
    public int maxLevelIndex;               // 已开启的最大章节
    public float probability;               // 通关掉落道具的随机值
    public int propID;                      // 掉落的道具
    public int[,] levelIsLock = new int[chapterNum, levelNum];          // -1 未解锁, 0 已解锁
    public int[, ,] levelTask = new int[chapterNum, levelNum, 9];      // 每难度3个任务, 1 为已完成(得星)
    public int[,] levelReward = new int[chapterNum * levelNum, 4];     // 金币, 经验, 推荐战力, 推荐火力
    public int[] isLevelHard = new int[chapterNum];     // 0 未解锁, 1 可解锁, 2 已解锁
    public int[] isLevelEmeng = new int[chapterNum];
    public int[] storyIsFirst = new int[levelNum];      // 1 剧情未播放, 2 已播放

    private LevelDataManager()
    {
        for (int c = 0; c < chapterNum; c++)
        {
            for (int l = 0; l < levelNum; l++)
            {
                // Only chapter 1 level 1 starts open; every other level starts locked at -1.
                levelIsLock[c, l] = (c == 0 && l == 0) ? 0 : -1;
                // n counts levels across chapters. Chapter 2 level 3 (c 1, l 2) gives n 10, so its
                // row is 1500 coins, 150 exp, 4000 power and 2000 firepower.
                int n = c * levelNum + l;
                levelReward[n, 0] = 500 + n * 100;
                levelReward[n, 1] = 50 + n * 10;
                levelReward[n, 2] = 1000 + n * 300;
                levelReward[n, 3] = 500 + n * 150;
            }
        }
        for (int l = 0; l < levelNum; l++)
        {
            storyIsFirst[l] = 1;
        }
    }

    public static string[] levelName = { "第一章", "第二章", "第三章" };
    public static string[] WorldNames { get { return levelName; } }
    public static string[,] allLevelName = MakeTable("{0}-{1}");
    public static string[,] nameAre { get { return allLevelName; } }
    public static string[,] ptArr { get { return allLevelName; } }
    public static string[,] levelIndexInfo { get { return allLevelName; } }
    public static string[,] levelIndexDes = MakeTable("第{0}章 第{1}关: 消灭所有敌人");

    static string[,] MakeTable(string format)
    {
        string[,] table = new string[chapterNum, levelNum];
        for (int c = 0; c < chapterNum; c++)
        {
            for (int l = 0; l < levelNum; l++)
            {
                table[c, l] = string.Format(format, c + 1, l + 1);
            }
        }
        return table;
    }

    /// <summary>
    /// 难度在 levelTask 中的偏移: 普通 0, 炼狱 3, 噩梦 6
    /// </summary>
    public static int GetDifficulty(levelDifficulty diff)
    {
        // Normal 0, hard 1 and nightmare 2 times 3 give slots 0, 3 and 6, each the first of that
        // difficulty's three.
        return (int)diff * 3;
    }

    public static void SaveData()
    {
        LevelDataManager data = GetInstance();
        // 本章星数够了, 难度变为可解锁
        for (int c = 0; c < chapterNum; c++)
        {
            int star = data.GetThisChapterStar(c);
            // Only the step from 0 to 1 happens here. Nightmare also waits until hard is at 2 and
            // the chapter holds 36 of its possible 72 stars (8 levels by 9 slots).
            if (data.isLevelHard[c] == 0 && star >= hardNeedStar)
            {
                data.isLevelHard[c] = 1;
            }
            if (data.isLevelEmeng[c] == 0 && data.isLevelHard[c] == 2 && star >= emengNeedStar)
            {
                data.isLevelEmeng[c] = 1;
            }
        }
        LocalDataManager.saveData(data);
    }

    public static void readLoaclData()
    {
        LevelDataManager data = LocalDataManager.readData<LevelDataManager>();
        // With no saved data the in-memory instance stays. With saved data it is replaced, so
        // objects fetched before this call are not the ones that get saved.
        if (data != null)
        {
            instance = data;
        }
    }

    /// <summary>
    /// 已开启的最大章节
    /// </summary>
    public void GetMaxLevelIndex()
    {
        maxLevelIndex = 0;
        for (int c = 0; c < chapterNum; c++)
        {
            if (levelIsLock[c, 0] != -1)
            {
                maxLevelIndex = c;
            }
        }
    }

    /// <summary>
    /// 最大章节及当前章节中已解锁的最后一关
    /// </summary>
    public void GetRealLevel()
    {
        GetMaxLevelIndex();
        selectID = 0;
        for (int l = 0; l < levelNum; l++)
        {
            // levelIndex must be a chapter from 0 to 2, or this read throws. selectID ends on the
            // last open level, or 0 when none is open.
            if (levelIsLock[levelIndex, l] != -1)
            {
                selectID = l;
            }
        }
    }

    public int GetThisChapterStar(int chapter)
    {
        int star = 0;
        for (int l = 0; l < levelNum; l++)
        {
            for (int i = 0; i < 9; i++)
            {
                if (levelTask[chapter, l, i] != 0)
                {
                    star++;
                }
            }
        }
        return star;
    }

    public int GetTotalStar()
    {
        int star = 0;
        for (int c = 0; c < chapterNum; c++)
        {
            star += GetThisChapterStar(c);
        }
        return star;
    }

    /// <summary>
    /// 通关掉落: 两成机会得到一个道具(10502, 10503, 10501)
    /// </summary>
    public void GetReward()
    {
        // Random.value lies in 0 to 1, so a drop at 0.8 or above comes about a fifth of the time.
        // propID is drawn on every call as 0 to 2, because Range excludes its int upper bound.
        probability = Random.value;
        propID = Random.Range(0, 3);
        if (probability >= 0.8f)
        {
            int[] props = { 10502, 10503, 10501 };
            PropData.AddToPlayer(props[propID], 1);
        }
    }
}
