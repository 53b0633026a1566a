/*
 * Copies the bundles shipped in StreamingAssets into the persistent data folder the first time the
 * app runs, then hands over to TestAB. Awake reads the firstrunflag pref. On 0 it loads the
 * bundled version list into moveList, and MoveFile and FinishMoveOne then copy one entry per
 * download, with the version file last. When the list is empty, MoveAllOver sets and saves the
 * flag. On any later run TestAB is added at once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class FirstRunGame : MonoBehaviour {	
	public delegate void HandleFinishDownload(string path, WWW www);
	public string updatePath;
	//要移动的本地文件列表
	private List<HotUpdate.ABInfo> moveList = new List<HotUpdate.ABInfo>();
	private string flagKey = "firstrunflag";

	public delegate void LoadXmlOver();
	void Awake()
	{
		int flag = PlayerPrefs.GetInt(flagKey, 0);
		if(flag == 0)
		{
			StartCoroutine(LoadVersionXml(HotUpdateCfg.localVersion, moveList, MoveFile));
		}else
		{
            this.gameObject.AddComponent<TestAB>();
		}
	}

	void MoveAllOver()
	{		
		PlayerPrefs.SetInt(flagKey, 1);
		PlayerPrefs.Save();
		this.gameObject.AddComponent<TestAB>();
	}

	void MoveFile()
	{		
		if(moveList != null && moveList.Count > 0)
		{
			HotUpdate.ABInfo info = moveList[0];
			// FinishMoveOne receives the full source URL, so the relative path used as the
			// destination under persistent data is carried in this field.
			updatePath = info.path;
			moveList.RemoveAt(0);
			StartCoroutine(LoadAsset(HotUpdateCfg.localABDir + info.path, FinishMoveOne));
		}
		else
		{			
			MoveAllOver();
		}
	}

	void FinishMoveOne(string path, WWW www) {
		HotUpdateTools.ReplaceLocalRes(updatePath, www.bytes);
		MoveFile();
	}

	IEnumerator LoadAsset(string url, HandleFinishDownload finishBack)
	{
		WWW www = new WWW(url);
		yield return www;
		if(finishBack != null) {
			finishBack(url, www);	
		}
		www.Dispose();
	}

	IEnumerator LoadVersionXml(string url, List<HotUpdate.ABInfo> list, LoadXmlOver loadBack = null)
	{
		WWW www = new WWW(url);
		yield return www;
		TextAsset xmlText = www.assetBundle.mainAsset as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		string xmlStr = HotUpdateTools.BytesToString(xmlText.bytes);
		xmlDoc.LoadXml(xmlStr);
		SaveXmlToList(xmlDoc, list);
		www.assetBundle.Unload(false);
		www.Dispose();
		if(loadBack != null){
			loadBack();
		}
	}

	void SaveXmlToList(XmlDocument doc, List<HotUpdate.ABInfo> list) 
	{
		if(doc == null)
			return;
		if(list == null)
		{
			list = new List<HotUpdate.ABInfo>();
		}
		XmlNode root = doc.SelectSingleNode("root");
		XmlNodeList nodeList = root.ChildNodes;
		foreach (XmlNode node in nodeList)
		{
			XmlElement xe = (XmlElement) node;
			HotUpdate.ABInfo info = new HotUpdate.ABInfo();
			info.md5 = xe.GetAttribute("md5");
			info.size = float.Parse(xe.GetAttribute("size"));
			info.path = xe.GetAttribute("path");
			list.Add(info);
		}

		// Appended after every bundle entry so the version file is copied last; only its path is
		// set, leaving md5 empty and size 0.
		HotUpdate.ABInfo versionInfo = new HotUpdate.ABInfo();
		versionInfo.path = HotUpdateCfg.versionName;
		list.Add(versionInfo);
	}
}
