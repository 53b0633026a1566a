/*
 * Loads UI prefabs through a lazily created shared instance. resourceLoad loads a prefab by
 * Resources path and instantiates a copy at the origin with no rotation. For a path that does not
 * resolve, it logs the path and returns null, so callers must check the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加载UI的方法，之后的UI加载方法统一写到这里
/// </summary>
public class UILoader
{
    private static UILoader m_instance;
    public UILoader()
    {

    }

    public static UILoader GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new UILoader();
        }
        return m_instance;
    }

    /// <summary>
    /// 读取预设，实例化
    /// </summary>
    /// <param name="prefabname"></param>
    /// <returns></returns>
    public GameObject resourceLoad(string prefabname)
    {
        GameObject fgo = Resources.Load<GameObject>(prefabname);
        if (fgo == null)
        {
            Debuger.Log("wrong path " + prefabname);

            return null;
        }
        return (GameObject)GameObject.Instantiate(fgo, Vector3.zero, Quaternion.identity);
    }

    public void abLoad(string url)
    {
    }
    IEnumerator iABLoad(string path)
    {

        WWW www = new WWW(path);
        yield return www;
        // Passing false unloads only the bundle's compressed data and keeps any assets already
        // loaded from it.
        www.assetBundle.Unload(false);
    }
}
