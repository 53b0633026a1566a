/*
 * Builds a level's props from an XML file in Resources and can also write the current scene's
 * props out to that file. On Start it takes the level number from the init object, loads
 * SencesDate/SencesDate plus that number, and clones barrier, oil, hide-position, enter and exit
 * prefabs at the recorded transforms. Spawned barriers, oils and hide positions go into three
 * static lists shared by all instances. For export, GetAllPropKind fills those lists from tagged
 * scene objects and CreatXMLFile writes one element per object with consecutive ids through
 * PropTransfromConvertXML. Reading ends by calling refresh on the Player's PlayerControl.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Threading;

public class SenceDateXML : MonoBehaviour
{
    //设置预置物体
    public GameObject BarrierPrefab;
    /// <summary>
    /// OilPrefab_0 is cloned for entries whose OilKind is 0 and OilPrefab_1 for OilKind 1.
    /// </summary>
    public GameObject OilPrefab_0;
    public GameObject OilPrefab_1;
    /// <summary>
    /// Cloned for PlayerHidePositions entries; the enter and exit prefabs are cloned for
    /// PlayerEnterPoint and PlayerExitPoint entries.
    /// </summary>
    public GameObject PlayerHidePrefab;
    public GameObject PlayerRunEnterPrefab;
    public GameObject PlayerRunExitPrefab;

    /// <summary>
    /// This object's own transform, used by the reader as a scratch transform: parsed values are
    /// written to it and most clones take its position and rotation.
    /// </summary>
    Transform tran;

    /// <summary>
    /// Static, so shared by every instance. GetAllPropKind refills the list of the kind it is
    /// given, and ReadPropTransfromFromXML empties all three before reading.
    /// </summary>
    public static List<GameObject> barriers = new List<GameObject>();     //Barriers的列表
    public static List<GameObject> oils = new List<GameObject>();     //Oils的列表
    public static List<GameObject> playerHidePositions = new List<GameObject>();     //PlayerHidePositions的列表

    /// <summary>
    /// The level number as text from init; it names the XML file in both directions and stays null
    /// when init is missing.
    /// </summary>
    string levelIndex;

    init initComponent;

    /// <summary>
    /// levelIndex and tran must be set before the read, since the reader builds its path from the
    /// first and writes to the second.
    /// </summary>
    void Start()
    {
        // get the init object
        if (GameObject.Find("init") != null)
        {
            initComponent = GameObject.Find("init").GetComponent<init>();
            levelIndex = initComponent.LevelIndex;
            Debuger.Log("LevelNum:" + levelIndex);
        }
        else
        {
            Debuger.Log("init组件无法获取！");
        }
        tran = this.transform;
        // With levelIndex "3" this loads the Resources asset SencesDate/SencesDate3; with
        // levelIndex null the concatenation gives SencesDate/SencesDate.
        ReadPropTransfromFromXML("SencesDate/SencesDate", levelIndex);

    }

    /// <summary>
    /// Only the tags Barriers, Oils and PlayerHidePositions fill a list; for any other tag the
    /// found objects are discarded and the lists stay as they were.
    /// </summary>
    public void GetAllPropKind(string kind)
    {
        GameObject[] props = GameObject.FindGameObjectsWithTag(kind);
        //分类各种物体放入列表
        if (kind == "Barriers")
        {
            barriers.Clear();
            foreach (GameObject Prop in props)
            {
                barriers.Add(Prop);
            }
        }
        if (kind == "Oils")
        {
            oils.Clear();
            foreach (GameObject Prop in props)
            {
                oils.Add(Prop);
            }
        }
        if (kind == "PlayerHidePositions")
        {
            playerHidePositions.Clear();
            foreach (GameObject Prop in props)
            {
                playerHidePositions.Add(Prop);
            }
        }
    }

    /// <summary>
    /// Adds one child element holding a single value as text; setting InnerText escapes any markup
    /// characters.
    /// </summary>
    void AddKeyInXml(XmlDocument doc, XmlElement parent, string kind, string data)
    {
        XmlElement element = doc.CreateElement(kind);
        element.InnerText = data;
        parent.AppendChild(element);
    }

    /// <summary>
    /// Writes the extra state the reader looks for: OilKind from the oil component, and PropFriend
    /// from BarrierCtrol, which the reader passes to bool.Parse.
    /// </summary>
    void AddPropStateInXml(XmlDocument doc, XmlElement parent, GameObject prop, string propName)
    {
        if (propName == "Oil" && prop.GetComponent<oil>() != null)
            AddKeyInXml(doc, parent, "OilKind", "" + prop.GetComponent<oil>().oilkind);
        if (propName == "Barrier" && prop.GetComponent<BarrierCtrol>() != null)
            AddKeyInXml(doc, parent, "PropFriend", "" + prop.GetComponent<BarrierCtrol>().isPropFriendly);
    }

    /// <summary>
    /// 实现对Xml文件操作
    /// </summary>
    public void PropTransfromConvertXML(XmlDocument Doc, GameObject Prop, string Path, string PropName, int PropNum, string PropKind)
    {
        // Id 0 starts a new document with a SenceDate root; every later id loads the file saved so
        // far, appends one element and saves again, so the file is rewritten once per prop. A
        // nonzero id with no file on disk writes nothing.
        if (PropNum != 0)
        {
            if (File.Exists(Path))
            {
                // With no resolver, loading does not fetch external resources such as a DTD.
                Doc.XmlResolver = null;
                Doc.Load(Path);
                // The root element written by the id 0 call; new entries are appended under it.
                XmlNode Node = Doc.SelectSingleNode("SenceDate");
                XmlElement Prop_ = Doc.CreateElement(PropName);
                // The id and every value below are turned to text with the current culture's
                // number format; CreatXMLFile and the reader both switch to the invariant
                // culture, so both sides use the same decimal separator.
                Prop_.SetAttribute("id", "" + PropNum);
                //添加位置信息
                AddKeyInXml(Doc, Prop_, "PosX", "" + Prop.transform.position.x);
                AddKeyInXml(Doc, Prop_, "PosY", "" + Prop.transform.position.y);
                AddKeyInXml(Doc, Prop_, "PosZ", "" + Prop.transform.position.z);
                //添加旋转信息
                Quaternion Rot = Prop.transform.localRotation;
                // Euler angles come back in the 0 to 360 range, and Quaternion.Euler on read gives
                // the same rotation.
                Vector3 RotV3 = Rot.eulerAngles;
                AddKeyInXml(Doc, Prop_, "RotX", "" + RotV3.x);
                AddKeyInXml(Doc, Prop_, "RotY", "" + RotV3.y);
                AddKeyInXml(Doc, Prop_, "RotZ", "" + RotV3.z);
                //添加缩放信息
                AddKeyInXml(Doc, Prop_, "ScaX", "" + Prop.transform.localScale.x);
                AddKeyInXml(Doc, Prop_, "ScaY", "" + Prop.transform.localScale.y);
                AddKeyInXml(Doc, Prop_, "ScaZ", "" + Prop.transform.localScale.z);
                //添加种类信息
                AddKeyInXml(Doc, Prop_, "kind", "" + PropKind);
                AddPropStateInXml(Doc, Prop_, Prop, PropName);
                Node.AppendChild(Prop_);
                // Node is already the document's root, so appending it again moves it in place and
                // the document keeps a single root.
                Doc.AppendChild(Node);
                Doc.Save(Path);
            }
        }
        else
        {
            // Doc here is the new, empty document from CreatXMLFile, so it can take the SenceDate
            // root.
            XmlElement Node = Doc.CreateElement("SenceDate");
            XmlElement Prop_ = Doc.CreateElement(PropName);
            Prop_.SetAttribute("id", "" + PropNum);
            //添加位置信息
            AddKeyInXml(Doc, Prop_, "PosX", "" + Prop.transform.position.x);
            AddKeyInXml(Doc, Prop_, "PosY", "" + Prop.transform.position.y);
            AddKeyInXml(Doc, Prop_, "PosZ", "" + Prop.transform.position.z);
            //添加旋转信息
            Quaternion Rot = Prop.transform.localRotation;
            Vector3 RotV3 = Rot.eulerAngles;
            AddKeyInXml(Doc, Prop_, "RotX", "" + RotV3.x);
            AddKeyInXml(Doc, Prop_, "RotY", "" + RotV3.y);
            AddKeyInXml(Doc, Prop_, "RotZ", "" + RotV3.z);
            //添加缩放信息
            AddKeyInXml(Doc, Prop_, "ScaX", "" + Prop.transform.localScale.x);
            AddKeyInXml(Doc, Prop_, "ScaY", "" + Prop.transform.localScale.y);
            AddKeyInXml(Doc, Prop_, "ScaZ", "" + Prop.transform.localScale.z);
            //添加种类信息
            AddKeyInXml(Doc, Prop_, "kind", "" + PropKind);
            AddPropStateInXml(Doc, Prop_, Prop, PropName);

            Node.AppendChild(Prop_);
            Doc.AppendChild(Node);
            // Overwrites the empty file made by CreatXMLFile, so later calls find a SenceDate root
            // when they load it.
            Doc.Save(Path);
        }
    }

    public void CreatXMLFile()
    {
        //创建xml文档
        string path = Application.dataPath + "/Resources/SencesDate/SencesDate.xml";

        // Inserts the level number before .xml: with levelIndex "3", SencesDate.xml becomes
        // SencesDate3.xml, the name the reader loads. String.Insert throws ArgumentNullException
        // when levelIndex is null.
        path = path.Insert(path.Length - 4,levelIndex);

        XmlDocument Doc = new XmlDocument();
        Doc.XmlResolver = null;
        CultureInfo prevCulture = Thread.CurrentThread.CurrentCulture;
        // Numbers are written under the invariant culture, matching the reader, which parses under
        // the same culture.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        //如果xml文件存在的话先删除原先的xml文件
        if (File.Exists(path))
        {
            // The file is left existing but empty, so the Exists check for later ids passes once
            // the id 0 call has saved the root. If all three lists are empty, the file stays
            // empty.
            File.Delete(path);
            File.Create(path).Close();
        }
        else
        {
            File.Create(path).Close();
        }
        //创建节点插入xml文件
        for (int i = 0; i < barriers.Count; i++)
        {
            //添加Prop类
            PropTransfromConvertXML(Doc, barriers[i], path, "Barrier", i, "Barrier");
        }
        // Oil ids follow the barriers: with 2 barriers and 3 oils, the oils get 2, 3 and 4. With
        // no barriers, the first oil gets 0 and creates the root instead.
        for (int i = 0; i < oils.Count; i++)
        {
            //添加Prop类
            PropTransfromConvertXML(Doc, oils[i], path, "Oil", i + barriers.Count, "Oil");
        }
        // Hide-position ids follow both lists, so in that example they start at 5.
        for (int i = 0; i < playerHidePositions.Count; i++)
        {
            //添加Prop类
            PropTransfromConvertXML(Doc, playerHidePositions[i], path, "PlayerHidePositions", i + barriers.Count + oils.Count, "PlayerHidePositions");
        }
        Thread.CurrentThread.CurrentCulture = prevCulture;
    }

    /// <summary>
    /// 从Xml文件中读取地图道具
    /// </summary>
    public void ReadPropTransfromFromXML(string DocName, string LoadPath)
    {
        // After the read, the lists hold only the clones made by this load.
        barriers.Clear();              //扫描读取前，清空列表
        oils.Clear();
        playerHidePositions.Clear();
        CultureInfo prevCulture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // Declared outside the loop, so a field missing from an entry keeps the previous entry's
        // value; scale starts at zero, so a first entry with no scale fields gets zero scale.
        Vector3 PosV3 = Vector3.zero;
        Vector3 RotV3 = Vector3.zero;
        Vector3 ScaV3 = Vector3.zero;
        // These also carry over between entries. The export writes OilKind for oils and
        // PropFriend for barriers that carry those components.
        float OilKind = 0.0f;
        bool isFriendly = false;
        // If no asset exists at this path, textAsset is null and reading its text below throws.
        TextAsset textAsset = (TextAsset)Resources.Load(DocName + LoadPath, typeof(TextAsset)); //读取指定的xml文件
        XmlDocument Doc = new XmlDocument();
        Doc.XmlResolver = null;
        Doc.Load(new StringReader(textAsset.text));
        if (Doc == null)
        {
            Debuger.LogError("读取指定的Xml文件失败！");
        }
        //选择根目录"SenceDate"
        XmlNodeList root = Doc.SelectSingleNode("SenceDate").ChildNodes;
        string hidePosIndex = null;
        //属性kind
        foreach (XmlElement kind in root)
        {
            if (kind.Name == "Barrier")
            {
                foreach (XmlElement state in kind.ChildNodes)
                {
                    if (state.Name == "PosX")
                    {
                        PosV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosY")
                    {
                        PosV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosZ")
                    {
                        PosV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotX")
                    {
                        RotV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotY")
                    {
                        RotV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotZ")
                    {
                        RotV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaX")
                    {
                        ScaV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaY")
                    {
                        ScaV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaZ")
                    {
                        ScaV3.z = float.Parse(state.InnerText);
                    }
                    // The transform is rewritten after each child element, so only the values left
                    // after the last child reach the clone.
                    tran.position = PosV3;
                    tran.localRotation = Quaternion.Euler(RotV3);
                    tran.localScale = ScaV3;
                    if (state.Name == "PropFriend")
                    {
                        isFriendly = bool.Parse(state.InnerText);
                    }
                }
                // The spawned barrier is added to barriers once per Barrier entry.
                // The clone takes position and rotation only; the scale read from XML stays on
                // this loader's transform.
                GameObject barrier = (GameObject)Instantiate(BarrierPrefab, tran.transform.position, tran.transform.rotation);
                // The BarrierPrefab clone needs a BarrierCtrol component, or this line throws
                // NullReferenceException.
                barrier.GetComponent<BarrierCtrol>().isPropFriendly = isFriendly;
                barriers.Add(barrier);
            }
            if (kind.Name == "Oil")
            {
                foreach (XmlElement state in kind.ChildNodes)
                {
                    if (state.Name == "PosX")
                    {
                        PosV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosY")
                    {
                        PosV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosZ")
                    {
                        PosV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotX")
                    {
                        RotV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotY")
                    {
                        RotV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotZ")
                    {
                        RotV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaX")
                    {
                        ScaV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaY")
                    {
                        ScaV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaZ")
                    {
                        ScaV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "OilKind")
                    {
                        OilKind = float.Parse(state.InnerText);
                    }

                    tran.position = PosV3;
                    // Unlike the barrier branch, oil, enter and exit entries set the world
                    // rotation rather than the local one.
                    tran.rotation = Quaternion.Euler(RotV3);
                    tran.localScale = ScaV3;
                }
                // An OilKind other than 0 or 1 spawns nothing and adds nothing to oils.
                if (OilKind == 0)
                {
                    GameObject oilObject = (GameObject)Instantiate(OilPrefab_0, tran.transform.position, tran.transform.rotation);
                    // The kind is set to match the prefab that was chosen, whatever the prefab
                    // itself holds.
                    oilObject.GetComponent<oil>().oilkind = 0;
                    oils.Add(oilObject);
                }
                else if (OilKind == 1)
                {
                    GameObject oilObject = (GameObject)Instantiate(OilPrefab_1, tran.transform.position, tran.transform.rotation);
                    oilObject.GetComponent<oil>().oilkind = 1;
                    oils.Add(oilObject);
                }

               
            }
            if (kind.Name == "PlayerHidePositions")
            {
                foreach (XmlElement state in kind.ChildNodes)
                {
                    if (state.Name == "PosX")
                    {
                        PosV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosY")
                    {
                        PosV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosZ")
                    {
                        PosV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotX")
                    {
                        RotV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotY")
                    {
                        RotV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotZ")
                    {
                        RotV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaX")
                    {
                        ScaV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaY")
                    {
                        ScaV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaZ")
                    {
                        ScaV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "HidePosIndex")
                    {
                        hidePosIndex = state.InnerText;
                    }
                }
                // This branch never writes to tran, so the clone first appears at the last
                // transform another entry left there, and is then moved to the parsed values; it
                // is the only clone that also takes the parsed scale.
                GameObject hidePosition = (GameObject)Instantiate(PlayerHidePrefab, tran.transform.position, tran.transform.rotation);
                hidePosition.transform.position = PosV3;
                hidePosition.transform.rotation = Quaternion.Euler(RotV3);
                hidePosition.transform.localScale = ScaV3;

                playerHidePositions.Add(hidePosition);

            }
            // Enter and exit points are spawned but kept in no list, and their scale stays on this
            // loader's transform.
            if (kind.Name == "PlayerEnterPoint")
            {
                foreach (XmlElement state in kind.ChildNodes)
                {
                    if (state.Name == "PosX")
                    {
                        PosV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosY")
                    {
                        PosV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosZ")
                    {
                        PosV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotX")
                    {
                        RotV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotY")
                    {
                        RotV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotZ")
                    {
                        RotV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaX")
                    {
                        ScaV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaY")
                    {
                        ScaV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaZ")
                    {
                        ScaV3.z = float.Parse(state.InnerText);
                    }
                    tran.position = PosV3;
                    tran.rotation = Quaternion.Euler(RotV3);
                    tran.localScale = ScaV3;
                }
                Instantiate(PlayerRunEnterPrefab, tran.transform.position, tran.transform.rotation);
            }
            if (kind.Name == "PlayerExitPoint")
            {
                foreach (XmlElement state in kind.ChildNodes)
                {
                    if (state.Name == "PosX")
                    {
                        PosV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosY")
                    {
                        PosV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "PosZ")
                    {
                        PosV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotX")
                    {
                        RotV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotY")
                    {
                        RotV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "RotZ")
                    {
                        RotV3.z = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaX")
                    {
                        ScaV3.x = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaY")
                    {
                        ScaV3.y = float.Parse(state.InnerText);
                    }
                    if (state.Name == "ScaZ")
                    {
                        ScaV3.z = float.Parse(state.InnerText);
                    }
                    tran.position = PosV3;
                    tran.rotation = Quaternion.Euler(RotV3);
                    tran.localScale = ScaV3;
                }
                Instantiate(PlayerRunExitPrefab, tran.transform.position, tran.transform.rotation);
            }
        }

        // The culture is restored before any other code runs, so only the parsing above used the
        // invariant culture.
        Thread.CurrentThread.CurrentCulture = prevCulture;

        // Runs after all spawning; an object tagged Player with a PlayerControl component must
        // exist, or the next line throws NullReferenceException.
        GameObject Player = GameObject.FindGameObjectWithTag("Player");

        Player.GetComponent<PlayerControl>().refresh();
    }

    /// <summary>
    /// Despite its name, this only logs each barrier's position from the shared list and spawns
    /// nothing.
    /// </summary>
    public void InstantiateAllProp()
    {
        foreach (GameObject prop in barriers)
        {
            Debuger.Log("墩子："+prop.transform.position);
        }
    }
}
