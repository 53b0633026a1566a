/*
 * Two file helpers for the update code: UTF-8 decoding of version text, and writing downloaded
 * bytes under the persistent data folder.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class HotUpdateTools {
    public static string BytesToString(byte[] bts)
    {
        return Encoding.UTF8.GetString(bts);
    }

    /// <summary>
    /// Resolves the full path and throws for any path that lands outside persistentDataPath, such
    /// as "../x". A separator is appended to the base first, so a sibling folder whose name merely
    /// begins the same way fails. FileMode.Create overwrites an existing file, but the target
    /// folder must already exist.
    /// </summary>
    public static void ReplaceLocalRes(string path, byte[] bts)
    {
        string baseDir = Path.GetFullPath(Application.persistentDataPath);
        string localFile = Path.GetFullPath(Application.persistentDataPath + "/" + path);
        string basePrefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())
            ? baseDir : baseDir + Path.DirectorySeparatorChar;
        if (!localFile.StartsWith(basePrefix, System.StringComparison.Ordinal))
        {
            throw new IOException("Resource path is outside the local data folder: " + path);
        }
        FileStream fs = new FileStream(localFile, FileMode.Create);
        fs.Write(bts, 0, bts.Length);
        fs.Flush();
        fs.Close();
    }
}
