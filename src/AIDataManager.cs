/*
 * Loads the AI_Data JSON text asset once, turns each array entry into an AIData, and files it
 * under a Vector2 of its type and level. getData then looks rows up by that key. LoadInfo has to
 * run before getData, because the dictionary is null until then.
 */
using UnityEngine;
using System;
using LitJson;
using Object = UnityEngine.Object;
using System.Collections.Generic;
/// <summary>
/// 获取AI数据，并保存到一个AIdata对象，对非direction的属性进行了类型强转，防止出现类型错误的错误。
/// </summary>
public class AIDataManager
{
    private static AIData aidata;
    private static Dictionary<Vector2, AIData> datadictionary;
    private static AIData getAidata;

    #region 读取AI数据

    /// <summary>
    /// Vector2 is a struct, so Add stores a copy and reusing this one key across rows is harmless.
    /// </summary>
    private static Vector2 vector2AIType = new Vector2(0, 0);
    public static void LoadInfo()
    {
        if (!IsInited)
        {
            var ta = Resources.Load("AI_Data") as TextAsset;
            // Set before parsing, so a call that throws partway through is not retried by later
            // calls.
            IsInited = true;
            JsonData js = JsonMapper.ToObject(ta.text);
            var mmax = js.Count;
            datadictionary = new Dictionary<Vector2, AIData>();
            for (var i = 0; i < mmax; i++)
            {
                aidata = new AIData();
                var temp = js[i];

                aidata.set(temp["type"].ValueAsInt(), temp["level"].ValueAsInt(), temp["hp"].ValueAsInt(), temp["def"].ValueAsInt(), temp["dmg"].ValueAsInt(), (float)temp["crit"].ValueAsDouble(),
                    (float)temp["chuantou"].ValueAsDouble(), temp["danjia"].ValueAsInt(), temp["att_time1"].ValueAsInt(), temp["att_time2"].ValueAsInt(), temp["att_time3"].ValueAsInt(),
                    temp["att_jiange1"].ValueAsInt(), temp["aim_time1"].ValueAsInt(), temp["aim_time2"].ValueAsInt(), temp["change_cd"].ValueAsInt(), temp["att_speed"].ValueAsInt(),
                    (float)temp["hit"].ValueAsDouble(), temp["cd_skill"].ValueAsInt(), (float)temp["move_speed"].ValueAsDouble(), (float)temp["drop_coin"].ValueAsDouble(), (float)temp["reduction_juji"].ValueAsDouble(),
                    (float)temp["reduction_jiguang"].ValueAsDouble(), (float)temp["reduction_nu"].ValueAsDouble());
                vector2AIType.x = temp["type"].ValueAsInt();
                vector2AIType.y = temp["level"].ValueAsInt();
                // Dictionary.Add throws on a duplicate key, so two rows with the same type and
                // level stop the load at the second one.
                datadictionary.Add(vector2AIType, aidata);
            }
        }
    }
    private static bool IsInited = false;
    #endregion
    //根据AI的类型返回该AI的数据
    public static AIData getData(Vector2 type)
    {
        // On a miss, TryGetValue sets getAidata to null, so a result from an earlier call is never
        // returned again; callers must handle a null result.
        datadictionary.TryGetValue(type, out getAidata);
        if(getAidata == null)
        {
            Debuger.Log("读取AI数据为空");
        }
        return getAidata;
    }


}
