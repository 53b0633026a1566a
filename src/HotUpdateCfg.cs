using UnityEngine;

public class HotUpdateCfg {
	#region hot abinfo
	//更新服务器根目录
	//环境变量 GAME_UPDATE_URL 可把它指向本机的服务器
	public static string updateRootDir = System.Environment.GetEnvironmentVariable("GAME_UPDATE_URL") ?? "http://203.0.113.66:8080/";
	//服务器上的资源包version文件
	public static string serverVersionPath = updateRootDir + versionName;
	#endregion

	#region local abinfo
	//本地资源包路径
	//释放资源的安卓和移动平台都相同
	public static string localABDir = Application.streamingAssetsPath + "/";
	//本地的版本文件下载到的位置
	public static string updateLocalRootDir = "file://" + Application.persistentDataPath + "/";
	/// <summary>
	/// Concatenated at initialization, so later changes to updateLocalRootDir, including through
	/// serverUrl, don't reach this path.
	/// </summary>
	public static string localVersionPath = updateLocalRootDir + versionName; 

	//资源包version文件名
	public const string versionName = "ABVersion.unity3d";
	//本地版本文件的localurl文件路径
	public static string localVersion = localABDir + versionName;
	//测试包的读取目录：首次运行和更新都把包放在本地更新目录
	public static string serverUrl { get { return updateLocalRootDir; } set { updateLocalRootDir = value; } }
	#endregion	
}
