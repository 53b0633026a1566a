/*
 * Stores serializable objects in PlayerPrefs and reads them back. saveData runs the object through
 * BinaryFormatter, Base64 and URL escaping, then stores the string under the given key or, by
 * default, the type's full name. readData undoes those steps using the same default key. BytesTo
 * returns default(T) for an empty buffer, or after logging a warning when deserialization throws.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;
using System.Security.Cryptography;

/// <summary>
/// 本地数据存储管理器
/// 提供将泛型对象保存（或读取）到 PlayerPrefs 的静态接口。
/// </summary>
public class LocalDataManager
{
    /// <summary>
    /// 将非泛型对象保存到PlayerPrefs
    /// </summary>
    /// <typeparam name="T">对象类型，可是基本数据类型、默认构造函数的类和结构体。</typeparam>
    /// <param name="t">保存的对象</param>
    /// <param name="key">存储的key（默认类型名）</param>
    public static void saveData<T>(T t, string key = null)
    {
        byte[] bytedata = ToBytes<T>(t);
        string save = BytesToString(bytedata);

        // Escaping percent-encodes the '+', '/' and '=' characters of Base64 before storage.
        // readData unescapes them before decoding.
        save = WWW.EscapeURL(save);
        // The default key is the full type name, so saveData and readData agree when neither
        // passes a key.
        if (key == null) key = typeof(T).ToString();
        if (key.Equals(typeof(PlayerWeaponDataManager).ToString()))//判断是否是player数据
        {
            string md5 = GenerateMd5(bytedata);
        }
        PlayerPrefs.SetString(key, save);
    }

    /// <summary>
    /// 从PlayerPrefs读取对象
    /// </summary>
    /// <param name="key"></param>
    public static T readData<T>(string key = null)
    {
        if (key == null) key = typeof(T).ToString();
        string save = PlayerPrefs.GetString(key);
        save = WWW.UnEscapeURL(save);
        if (save == null)
            return default(T);
        byte[] bytedata = StringToBytes(save);
        if (key.Equals(typeof(PlayerWeaponDataManager).ToString()))//判断是否是player数据
        {
            string md5 = GenerateMd5(bytedata);
        }
        return BytesTo<T>(bytedata);
    }

    /// <summary>
    /// md5加密
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    private static string GenerateMd5(byte[] context)
    {
        // Returns the digest as lowercase hex with two characters per byte, which gives 32
        // characters for MD5's 16 bytes.
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] md5Result = md5.ComputeHash(context);

        var sb = new System.Text.StringBuilder();
        for (var i = 0; i < md5Result.Length; i++)
            sb.Append(md5Result[i].ToString("x2"));

        return sb.ToString();
    }

 
    /// <summary>
    /// 泛型转型为byte[] 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static byte[] ToBytes<T>(T obj)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        formatter.Serialize(stream, obj);
        return stream.GetBuffer();
    }

    /// <summary>
    /// byte[]转型为泛型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="byteArr"></param>
    /// <returns></returns>
    public static T BytesTo<T>(byte[] byteArr)
    {
        T obj = default(T);
        BinaryFormatter formatter = new BinaryFormatter();
        // An empty buffer returns default(T) without attempting to deserialize.
        if (byteArr.Length <= 0)
        {
            return default(T);
        }
        MemoryStream stream = new MemoryStream(byteArr);
        try
        {
            obj = (T)formatter.Deserialize(stream);
        }
        catch (Exception e)
        {
            // On any deserialization error the warning is logged and obj, still default(T), is
            // returned.
            Debuger.LogWarning("desrilalize exception " + e.Message);
            return obj;
        }
        return obj;
    }

    /// <summary>
    /// byte[]转型为string
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public static string BytesToString(byte[] bytes)
    {
        string geted = Convert.ToBase64String(bytes);
        return geted;
    }

    /// <summary>
    /// string转型
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static byte[] StringToBytes(string str)
    {
        return Convert.FromBase64String(str);
    }
}
