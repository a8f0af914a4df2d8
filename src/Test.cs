using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// Fetches a time document from timeURL once at startup and logs each year element found under
/// /ntsc/time.
/// </summary>
public class Test :MonoBehaviour {

    System.DateTime testDT;
    string timeURL = "http://www.time.ac.cn/timeflash.asp?user=flash";
    bool isCanSynTime = true;
    void Start ()
    {

        StartCoroutine("GetTime");

    }

    void Update ()
    {
        
    }


    IEnumerator GetTime()
    {

        WWW www = new WWW(timeURL);
        // The body runs at most once, since yield waits until the request finishes; only an
        // answered request reaches ParseXml.
        while (!www.isDone)
        {
            yield return www;
            Debug.LogWarning("Doneeeeeeeeeeeeee" + www.text);
            if (www.error == null)
                ParseXml(www);
           
        }
    }

    public void ParseXml(WWW www)
    {
        XmlDocument xmlDoc = new XmlDocument();    // 创建 XML 文档对象
        // A null resolver keeps LoadXml from fetching any external DTD or entity the response
        // refers to.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(www.text);               // 导入 XML 文档数据

        XmlElement xmlRoot = xmlDoc.DocumentElement;   // 返回 XML 文档元素中的节点信息

        // Absolute path, so only time elements directly under a root named ntsc match; any other
        // layout logs nothing.
        XmlNodeList xmlNode = xmlRoot.SelectNodes("/ntsc/time");
        foreach (XmlElement rootElement in xmlNode) // 遍历根节点下的直接子节点
        {
            // The cast assumes every child is an element; text or comment children would throw
            // here.
            foreach (XmlElement x1 in rootElement.ChildNodes) // 确定当前指向的节点是否为year
            {
                if (x1.Name == "year")
                {
                    Debug.LogError("x1.InnerText"+x1.InnerText);

                }
            }
        }
    }



}
