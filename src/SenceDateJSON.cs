/*
 * Reads two JSON tables from Resources, scene settings and prop data, into static dictionaries
 * keyed by row position, and answers camera field-of-view and camera sensitivity queries from the
 * scene rows. Each loader and GetCurrentLevel look up the GameObject named init and read its
 * LevelIndex string, which counts levels from 1. LoadDateSecenFromJSON must run before getGunFov
 * or GetGunMovSens, since both index SenceDatas directly and a missing key throws
 * KeyNotFoundException. Both loaders replace their dictionary with a new one, so loading again
 * never collides on keys.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class SenceDateJSON{

    public DateSence alh;

    JsonData cachedJson = new JsonData();

    /// <summary>
    /// Set from init.LevelIndex by both loaders; keeps its previous value when init is not found.
    /// </summary>
    static string currentLevel;                                               //当前关卡序号

    /// <summary>
    /// Shared by all static methods and overwritten on each successful lookup of the init object.
    /// </summary>
    static init initComponent;                                     //场景中的init组件

    /// <summary>
    /// Resources paths are given without a file extension, as Resources.Load expects.
    /// </summary>
    static string levelSettingPath = "levelSettingDate";                                   //Json资源的路径
    static string propDatePath = "PropDate";                                   //Json资源的路径

    /// <summary>
    /// Keyed by position in the JSON array, so the first row is 0, not by the row's ID field.
    /// </summary>
    public static Dictionary<int, DateSence> SenceDatas = new Dictionary<int, DateSence>();          //场景数据集合


    /// <summary>
    /// Filled by LoadPropDateFromJSON and also keyed by row position rather than by ID.
    /// </summary>
    public static Dictionary<int, PropDate> mPropertyInfor = new Dictionary<int, PropDate>();          //道具属性集合


    /// <summary>
    /// 获取瞄准镜fov值
    /// </summary>
    /// <param name="State">状态：1开镜，2关镜</param>
    /// <returns></returns>
    public static float getGunFov(int State,int levelIndex)
    {
        // States 1 and 3 both give the cfq field of view, 2 and 4 the sniper one, and anything
        // else gives 0. levelIndex is used as the 0-based row key, so a caller holding the 1-based
        // level number must subtract 1 first.
        if (State == 1)
            return SenceDatas[levelIndex].cfqShootCamField;
        else if (State == 2)
            return SenceDatas[levelIndex].sniperShootCamField;
        else if (State == 3)
            return SenceDatas[levelIndex].cfqShootCamField;
        else if (State == 4)
            return SenceDatas[levelIndex].sniperShootCamField;
        else
            return 0;
    }

    /// <summary>
    /// 获取摄像机灵敏度
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public static float GetGunMovSens(int mode)
    {
        // Stays 0 when init is absent, so row 0 is used. With LevelIndex "3", DocIndex becomes 2,
        // the third row; a non-numeric LevelIndex makes Convert.ToInt32 throw FormatException.
        int DocIndex = 0;
        // get the init object
        if (GameObject.Find("init") != null)
        {
            initComponent = GameObject.Find("init").GetComponent<init>();
            DocIndex = System.Convert.ToInt32(initComponent.LevelIndex) - 1;        //关卡与xml从1开始，json从0开始；
        }
        else
        {
            Debuger.Log("init组件无法获取！");
        }
        // Mode 0 gives the squat sensitivity, 1 and 3 the cfq one, 2 and 4 the sniper one; any
        // other mode returns 0.
        if (mode == 0) 
        {
            return SenceDatas[DocIndex].squatCamMoveSens;
        }
        else if (mode == 1)
        {
            return SenceDatas[DocIndex].cfqCamMoveSens;
        }
        else if (mode == 2)
        {
            return SenceDatas[DocIndex].sniperCamMoveSens;
        }
        else if (mode == 3)
        {
            return SenceDatas[DocIndex].cfqCamMoveSens;
        }
        else if (mode == 4)
        {
            return SenceDatas[DocIndex].sniperCamMoveSens;
        }
        else
            return 0;
    }

    /// <summary>
    /// 从json文件读取角色属性数据
    /// </summary>
    public static void LoadPropDateFromJSON(string levelName)
    {
        //读取下JsonData 
        if (GameObject.Find("init") != null)
        {
            initComponent = GameObject.Find("init").GetComponent<init>();
            currentLevel = initComponent.LevelIndex;
        }
        else
        {
            Debuger.Log("init组件无法获取！");
        }
        TextAsset textAsset = Resources.Load(propDatePath) as TextAsset;
        // This only logs; execution continues, so with no asset found, textAsset.text below throws
        // NullReferenceException.
        if (textAsset == null)
        {
            Debuger.LogError("读取文件失败：" + propDatePath);
        }
        JsonData jsonData = JsonMapper.ToObject(textAsset.text);
        int count = jsonData.Count;
        // A fresh dictionary, so Add never meets a key from an earlier load; anything still
        // holding the previous dictionary keeps the old rows.
        mPropertyInfor = new Dictionary<int, PropDate>();
        for (int i = 0; i < count; i++)
        {
            JsonData data = jsonData[i];
            PropDate propDate = new PropDate();
            // Arguments map to SetPropDate by position; key lookups are case-sensitive, and this
            // table uses lowercase level while the scene table uses Level.
            propDate.SetPropDate(data["ID"].ValueAsInt(), data["level"].ValueAsInt(), (float)data["type1hp"].ValueAsDouble(), (float)data["type2hp"].ValueAsDouble(), (float)data["type3hp"].ValueAsDouble(),
            (float)data["type4hp"].ValueAsDouble(), (float)data["type5hp"].ValueAsDouble(), (float)data["type1hpADD"].ValueAsDouble(),
            (float)data["type2hpADD"].ValueAsDouble(), (float)data["type3hpADD"].ValueAsDouble());
            mPropertyInfor.Add(i, propDate);
        }
    }

    /// <summary>
    /// 从json文件读取游戏场景
    /// </summary>
    public static void LoadDateSecenFromJSON(string levelName)
    {
        if (GameObject.Find("init") != null)
        {
            initComponent = GameObject.Find("init").GetComponent<init>();
            currentLevel = initComponent.LevelIndex;
        }
        else
        {
            Debuger.Log("init组件无法获取！");
        }
        TextAsset textAsset = Resources.Load(levelSettingPath) as TextAsset;
        if (textAsset == null)
        {
            // As in the prop loader, a missing asset is only logged and the next line then throws.
            Debuger.LogError("读取文件失败："+levelSettingPath);
        }

        JsonData jsonData = JsonMapper.ToObject(textAsset.text);
        int count = jsonData.Count;

        // The count printed here is the number of scene rows.
        Debuger.Log("AI属性数据表的数据行数：" + count);
        SenceDatas = new Dictionary<int, DateSence>();
        for (int i = 0; i < count; i++)
        {
            JsonData data = jsonData[i];
            DateSence situation = new DateSence();

            // Keys must match the JSON exactly, including the spelling SniperShootCamFiled. The
            // CharBarr04 side values are read as doubles, while those of CharBarr01 to 03 are read
            // as ints.
            situation.SetSenceDate(data["ID"].ValueAsInt(), data["Level"].ValueAsInt(), (float)data["SquatCamField"].ValueAsDouble(), (float)data["CFQShootCamField"].ValueAsDouble(),
                (float)data["SniperShootCamFiled"].ValueAsDouble(), (float)data["SquatCamMoveSens"].ValueAsDouble(), (float)data["CFQCamMoveSens"].ValueAsDouble(), 
                (float)data["SniperCamMoveSens"].ValueAsDouble(), (float)data["CharRunSpeedBase"].ValueAsDouble(),
                data["CharBarrNum"].ValueAsInt(), (float)data["CharBarr01"].ValueAsDouble(), data["CharBarr01_Left"].ValueAsInt(), data["CharBarr01_Right"].ValueAsInt(), data["CharBarr01_Up"].ValueAsInt(), data["CharBarr01_Down"].ValueAsInt(),
                (float)data["CharBarr02"].ValueAsDouble(), data["CharBarr02_Left"].ValueAsInt(), data["CharBarr02_Right"].ValueAsInt(), data["CharBarr02_Up"].ValueAsInt(), data["CharBarr02_Down"].ValueAsInt(),
                (float)data["CharBarr03"].ValueAsDouble(), data["CharBarr03_Left"].ValueAsInt(), data["CharBarr03_Right"].ValueAsInt(), data["CharBarr03_Up"].ValueAsInt(), data["CharBarr03_Down"].ValueAsInt(),
                (float)data["CharBarr04"].ValueAsDouble(), (float)data["CharBarr04_Left"].ValueAsDouble(), (float)data["CharBarr04_Right"].ValueAsDouble(), (float)data["CharBarr04_Up"].ValueAsDouble(), (float)data["CharBarr04_Down"].ValueAsDouble());
            // Row i is stored under key i, which is what GetGunMovSens reaches by subtracting 1
            // from the level number.
            SenceDatas.Add(i, situation);
        }
    }
    /// <summary>
    /// 获取当前关卡序号
    /// </summary>
    /// <returns></returns>
    public static int GetCurrentLevel()
    {
        // Returns the 1-based level number, unlike the 0-based row keys, or 0 when init is absent.
        int CurrentLevel = 0;
        if (GameObject.Find("init") != null)
        {
            initComponent = GameObject.Find("init").GetComponent<init>();
            CurrentLevel = System.Convert.ToInt32(initComponent.LevelIndex);
        }
        else
        {
            Debuger.Log("init组件无法获取！");
        }
        return CurrentLevel;
    }
    // PlayerViewClamp's name for the scene rows
    public static Dictionary<int, DateSence> mSenceInfor { get { return SenceDatas; } set { SenceDatas = value; } }
}
