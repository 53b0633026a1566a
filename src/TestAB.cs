/*
 * Test component that downloads an asset bundle from HotUpdateCfg.serverUrl on Start and
 * instantiates its main asset as a GameObject named TestAB, replacing any existing object with
 * that name. An OnGUI button adds a HotUpdate component. loadSc reads a TextAsset from a local
 * bundle, loads its bytes as an assembly and looks up a type in it.
 */
using UnityEngine;
using System.Collections;

public class TestAB : MonoBehaviour
{
	private static GameObject att;
	
	static string url = HotUpdateCfg.serverUrl + "Test.unity3d";
	// Use this for initialization
	void Start ()
	{
		LoadAsset();
	}

	// 试图实例化一下bundle里面的prefab
	public void LoadAsset()
	{
		GameObject t = GameObject.Find("TestAB");
		if(t != null)
		{
			// Detaching takes the old object out of the hierarchy at once, because Destroy only
			// takes effect at the end of the frame.
			t.transform.parent = null;
			Destroy(t);
		}

		StartCoroutine (loadAB (url));
	}

	IEnumerator loadAB(string name)
	{
		string stream_path = name;
		WWW www = new WWW (stream_path);
		yield return www;
		if (www != null) {
			att = Instantiate (www.assetBundle.mainAsset) as GameObject;
			att.name = "TestAB";
			// Unloading with false frees the bundle's data but keeps the instantiated object.
			www.assetBundle.Unload (false);	
			www.Dispose();

		}
	}

	static string spath = "file://" + Application.dataPath + "/StreamingAssets/Assembly-CSharp.unity3d";
	IEnumerator loadSc()
	{
		string stream_path = spath;
		WWW www = new WWW (stream_path);
		yield return www;
		AssetBundle bundle = www.assetBundle;  
		//获取AssetBundle中的Text  
		TextAsset temp2 = bundle.Load("NewBehaviourScript", typeof(TextAsset)) as TextAsset;  
		//用Assembly动态加载Text中的代码 加载  
		
		System.Reflection.Assembly asmbly = System.Reflection.Assembly.Load(temp2.bytes);  
		// The type is looked up by name in the assembly loaded from the TextAsset's bytes.
		System.Type status = asmbly.GetType("NewBehaviourScript");  
		www.assetBundle.Unload (false);	
	}

	void OnGUI()
	{
		if(GUI.Button(new Rect(90,60,80,60),"更新"))
		{
			this.gameObject.AddComponent<HotUpdate>();
		}
	}
}
