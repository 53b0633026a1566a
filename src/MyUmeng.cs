/*
 * Starts analytics under two app keys when the scene starts. The channel is MM.getAppid() when
 * that returns non-null and MMSDK.appid otherwise. The object is kept across scene loads, and a
 * login_1 event is logged.
 */
using UnityEngine;

public class MyUmeng : MonoBehaviour 
{
	void Start () {
        
        DontDestroyOnLoad(gameObject.transform.gameObject);
        
        //打点统计
        if (MM.getAppid() != null)
        {
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY_1", MM.getAppid());
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY_2", MM.getAppid());
        }
        else
        {
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY_1", MMSDK.appid);
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY_2", MMSDK.appid);
        }
        Umeng.Analytics.SetLogEnabled(false);
        MM.onEvent("login_1", "", "", "0","");
	
	}
	
}
