/*
 * Brings local asset bundles up to date with a server. It loads the version list kept in the
 * persistent data folder, then the server's list, and compares them by md5. Each changed or new
 * bundle is downloaded one at a time into the persistent data folder. Only after all succeed is
 * the server's version file written locally and the TestAB on the first UIRoot asked to load
 * assets. The steps chain through callbacks in a fixed order, and updatePath carries the current
 * bundle's relative path from UpdateLocalFile to its download callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.Collections.Generic;

public class HotUpdate : MonoBehaviour {	
	public delegate void HandleFinishDownload(string path, WWW www);
	public TestAB testAB;	
	private List<ABInfo> curVersionList;
	//当前需要下载的AB文件位于服务器的路径
	private string updatePath;
	private Dictionary<string, ABInfo> serverVersionDic = new Dictionary<string, ABInfo>();
	private Dictionary<string, ABInfo> localVersionDic = new Dictionary<string, ABInfo>();
	//服务器版本文件内容，全部AB更新完成后再写入本地
	private byte[] serverVersionBytes;

	public delegate void LoadXmlOver();
	void Awake()
	{
		testAB = UIRoot.list [0].GetComponent<TestAB> ();
	}

	void Start () {
		StartCoroutine(LoadVersionXml(HotUpdateCfg.localVersionPath, localVersionDic, LoadServerVersionXml));		
	}
	
	void LoadServerVersionXml()
	{		
		StartCoroutine(LoadVersionXml(HotUpdateCfg.serverVersionPath, serverVersionDic, VersionLoadOver));
	}

	/// <summary>
	/// Only ok = true writes the stored server version file and calls TestAB. A failed download or
	/// an empty or zero-size update list ends the chain with nothing more written. Because the
	/// version file is written last, bundles saved before a failure are compared against the old
	/// md5 values on the next run.
	/// </summary>
	void FinishUpdate(bool ok = false){
		if(ok) {
			if(serverVersionBytes != null) {
				HotUpdateTools.ReplaceLocalRes(HotUpdateCfg.versionName, serverVersionBytes);
			}
			TestUIFunction();
		}
	}

	void VersionLoadOver()
	{
		CheckXml();
		if(!AnaUpdateInfo()){
			FinishUpdate();
			return;
		}
		UpdateLocalFile();
	}

	void TestUIFunction() {
		if(testAB != null) {
			testAB.LoadAsset();
		}
	}

	void UpdateLocalFile() 
	{				
		if(curVersionList != null && curVersionList.Count > 0)
		{		
			ABInfo info = curVersionList[0];
			updatePath = info.path;
			curVersionList.RemoveAt(0);
			StartCoroutine(LoadAsset(HotUpdateCfg.updateRootDir + info.path, FinishUpdateOne));
		}
		else
		{
			FinishUpdate(true);
		}
	}

	void FinishUpdateOne(string path, WWW www) {
		if(!string.IsNullOrEmpty(www.error)) {
			FinishUpdate();
			return;
		}
		HotUpdateTools.ReplaceLocalRes(updatePath, www.bytes);
		www.assetBundle.Unload(false);
		UpdateLocalFile();
	}

	/// <summary>
	/// Sums the queued sizes. For example, sizes 0.5 and 2 give 2.5 and the update runs, while a
	/// list whose entries are all size 0 returns false and nothing is downloaded.
	/// </summary>
	bool AnaUpdateInfo() {
		float sum = 0;
		if(curVersionList != null) {			
			for(int i = 0; i < curVersionList.Count; i++)
			{
				sum += curVersionList[i].size;
			}
		}else {
			return false;
		}
		return sum > 0;
	}

	/// <summary>
	/// Keys are the XML element names, not the path attribute. A server entry is queued when its
	/// key is absent locally or its md5 differs, and entries only in the local list are ignored.
	/// With no local version file, the local dictionary stays empty and every server entry is
	/// queued.
	/// </summary>
	public void CheckXml()
	{
		if(serverVersionDic == null || localVersionDic == null)
			return;
		if (curVersionList == null) {
			curVersionList = new List<ABInfo>();
		}
		curVersionList.Clear();
		foreach(string key in serverVersionDic.Keys)
		{
			if(localVersionDic.ContainsKey(key))
			{
				if(!serverVersionDic[key].md5.Equals(localVersionDic[key].md5))
				{//md5值不相同，添加到更新列表
					curVersionList.Add(serverVersionDic[key]);
				}
			}else {//不存在，则添加到更新列表
				curVersionList.Add(serverVersionDic[key]);
			}
		}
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

	IEnumerator LoadVersionXml(string url, Dictionary<string, ABInfo> dic, LoadXmlOver loadBack = null)
	{
		WWW www = new WWW(url);
		yield return www;
		// A failed load still calls loadBack, so the chain goes on with an empty dictionary
		// instead of stopping.
		if(!string.IsNullOrEmpty(www.error) || www.assetBundle == null) {
			www.Dispose();
			if(loadBack != null){
				loadBack();
			}
			yield break;
		}
		TextAsset xmlText = www.assetBundle.mainAsset as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		string xmlStr = HotUpdateTools.BytesToString(xmlText.bytes);
		xmlDoc.LoadXml(xmlStr);
		SaveXmlToDir(xmlDoc, dic);

		// Keeps the raw downloaded bytes of the server version bundle so FinishUpdate can write
		// them as the local version file.
		if(dic == serverVersionDic) {
			serverVersionBytes = www.bytes;
		}
		www.assetBundle.Unload(false);
		www.Dispose();
		if(loadBack != null){
			loadBack();
		}
	}

	void SaveXmlToDir(XmlDocument doc, Dictionary<string, ABInfo> dic) 
	{
		if(doc == null)
			return;
		if(dic == null)
		{
			dic = new Dictionary<string, ABInfo>();
		}
		XmlNode root = doc.SelectSingleNode("root");
		XmlNodeList nodeList = root.ChildNodes;
		foreach (XmlNode node in nodeList)
		{
			XmlElement xe = (XmlElement) node;
			ABInfo info = new ABInfo();
			info.md5 = xe.GetAttribute("md5");
			info.size = float.Parse(xe.GetAttribute("size"));
			info.path = xe.GetAttribute("path");
			// Dictionary.Add throws on a repeated key, so each child element of root needs a
			// distinct element name.
			dic.Add(node.Name, info);
		}
	}

	///本地资源包信息
	public class ABInfo {
		//当前bundle压缩文件的相对名称
		public string path;
		//资源包的md5值
		public string md5;
		//文件大小
		public float size;
	}
}
