/*
 * Saves and loads a SavedType, which is a list of time/location entries plus a list of integers,
 * as an XML file under Application.persistentDataPath. SaveXML builds a SavedType root with
 * typeList and orderList children and writes one innerType element per entry and one order element
 * per integer. LoadXML first clears the component's own savedType, then refills it from the file
 * through LoadType and LoadOrder, so the object it returns is that same instance. The danced flag
 * is neither written nor read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;

[System.Serializable]
public class SavedType
{
    [System.Serializable]
    public class InnerType
    {
        public float time;
        /// <summary>
        /// Starts empty, so SaveXML's location.ToString() works on entries made with the
        /// parameterless constructor.
        /// </summary>
        public string location= string.Empty;
        public bool danced;
        public InnerType(float time, string location)
        {
            this.time = time;
            this.location = location;
        }
        /// <summary>
        /// Used by LoadType, which then fills the fields from child elements.
        /// </summary>
        public InnerType() { }
    }
    public List<InnerType> typeList = new List<InnerType>();
    public List<int> orderList = new List<int>();
    public void Clear()
    {
        typeList.Clear();
        orderList.Clear();
    }
}
public class RoleXML : MonoBehaviour
{
    public SavedType savedType = new SavedType();
    private void Start()
    {
    }
    public void SaveXML(string filePath)
    {
        Debug.Log("Save path:     "+Application.persistentDataPath + "/" + filePath + ".xml");
        // filePath is a name without an extension; for example, "slot1" becomes
        // persistentDataPath/slot1.xml.
        string path = Application.persistentDataPath + "/" + filePath + ".xml";
        //创建xml文档并加入申明 
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode decleration = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", string.Empty);
        xmlDoc.AppendChild(decleration);

        XmlNode savedtype = xmlDoc.CreateElement("SavedType");
        xmlDoc.AppendChild(savedtype);


        XmlNode typelist = xmlDoc.CreateNode(XmlNodeType.Element, "typeList", null);
        savedtype.AppendChild(typelist);

        XmlNode orderlist= xmlDoc.CreateNode(XmlNodeType.Element, "orderList", null);
        savedtype.AppendChild(orderlist);


        foreach (SavedType.InnerType item in savedType.typeList)
        {
            XmlNode innertype = xmlDoc.CreateNode(XmlNodeType.Element, "innerType", null);
            // float.ToString here and float.Parse in LoadType both follow the current culture's
            // number format.
            CreateNode(xmlDoc, innertype, "time", item.time.ToString());
            CreateNode(xmlDoc, innertype, "location", item.location.ToString());
            typelist.AppendChild(innertype);
        }
        foreach (int item in savedType.orderList)
        {
            CreateNode(xmlDoc, orderlist, "order", item.ToString());
        }
        // A failed save is only logged. The File.Exists check that follows reports only whether
        // some file is at the path, which may be one left by an earlier save.
        try
        {
            xmlDoc.Save(path);
        }
        catch (System.Exception)
        {
            Debug.LogError("Saved Failed");
        }
        if (File.Exists(path))
        {
            Debug.Log("Save path ok");
        }
        else
        {
            Debug.Log("Save path No");
        }
    }
    /// 读取XML文档
    public SavedType LoadXML(string filePath)
    {
        // The list is cleared even when the file is missing, so a null return still leaves
        // savedType empty.
        savedType.Clear();
        string path = Application.persistentDataPath + "/" + filePath + ".xml";
        if (File.Exists(path))
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external references such as a DTD are not fetched while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);           
            // Each child of the SavedType root is cast to XmlElement. Only typeList and orderList
            // are read, and elements with other names are skipped.
            XmlNodeList apps = xmlDoc.SelectSingleNode("SavedType").ChildNodes;

            foreach (var item in apps)
            {
                XmlElement innerType = (XmlElement)item;
                if (innerType.Name == "typeList")
                {
                    LoadType(innerType);
                }
                else if (innerType.Name == "orderList")
                {
                    LoadOrder(innerType);
                }
                else
                {
                }
            }
            return savedType;
        }
        else
        {
            Debug.LogWarning("Load Failed");
            return null;
        }
    }
    /// 创建节点
    public void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, string name, string value)
    {
        XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, name, null);
        node.InnerText = value;
        parentNode.AppendChild(node);
    }
    public void LoadType(XmlElement node1)
    {
       // Each child of typeList becomes one InnerType. A missing time or location child leaves its
       // default, which is 0 or an empty string.
       for(int i=0;i<node1.ChildNodes.Count;i++)
        {
            XmlElement innerType1 = (XmlElement)node1.ChildNodes[i];
            SavedType.InnerType innerType = new SavedType.InnerType();
            foreach (XmlNode item in innerType1.ChildNodes)
            {
                if (item.Name == "time")
                {
                    innerType.time = float.Parse(item.InnerText);
                }
                else if (item.Name == "location")
                {
                    innerType.location = item.InnerText;
                }
                else
                {
                }
            }
            savedType.typeList.Add(innerType);
        }
    }

    public void LoadOrder(XmlElement node1)
    {
        int i = 0;
        // Children are parsed as int in document order, so the saved order is kept.
        foreach (XmlNode item in node1.ChildNodes )
        {
            savedType.orderList.Add(int.Parse(item.InnerText));
            i++;
        }
    }
}
