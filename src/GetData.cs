/*
 * Downloads an XML feed when the object starts and builds one popup item per entry. The coroutine
 * waits for the WWW request and stores the response's status and message in PlayerPrefs. For each
 * child of the data element it then instantiates the PopupItem prefab from Resources, parents it
 * under the Contain object, fills its fields and starts its Init coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class GetData : MonoBehaviour
{
    public GameObject ItemPrefab;
    void Start()
    {
        StartCoroutine(getData());
    }
    IEnumerator getData()
    {
        string url = "http://s3.games-api.example/api/data/game";
        WWW www = new WWW(url);
        yield return www;
        // On a failed request only the error is printed, so no PlayerPrefs are written and no
        // items are created.
        if (!string.IsNullOrEmpty(www.error))
            print("Error downloading: " + www.error);
        else
        {
            XmlDocument _doc = new XmlDocument();
            // Without a resolver the parser does not fetch external DTDs or entities that the
            // downloaded text refers to.
            _doc.XmlResolver = null;
            _doc.LoadXml(www.text);//load the data string to the xml doc 
            string status = _doc.DocumentElement.SelectSingleNode("status").InnerText;
            PlayerPrefs.SetString("status", status);
            string message = _doc.DocumentElement.SelectSingleNode("message").InnerText;
            PlayerPrefs.SetString("message", message);
            // Each child of data must have id, icon, link, description, point, time and type
            // elements, or SelectSingleNode returns null and reading InnerText throws.
            XmlNodeList datanode = _doc.DocumentElement.SelectSingleNode("data").ChildNodes;
            foreach (XmlNode node in datanode)
            {
                GameObject ob = Instantiate(Resources.Load<GameObject>("PopupItem"));
                // Contain must exist in the scene, or Find returns null and reading its transform
                // throws.
                ob.transform.SetParent(GameObject.Find("Contain").transform);
                PopupItem item = ob.GetComponent<PopupItem>();
                item.ID = node.SelectSingleNode("id").InnerText;
                item.Name = node.SelectSingleNode("id").InnerText;
                item.Icon = node.SelectSingleNode("icon").InnerText;
                item.Link = node.SelectSingleNode("link").InnerText;
                item.Description = node.SelectSingleNode("description").InnerText;
                item.Point = node.SelectSingleNode("point").InnerText;
                item.Time = node.SelectSingleNode("time").InnerText;
                item.Type = node.SelectSingleNode("type").InnerText;
                StartCoroutine(item.Init());
            }
        }
    }
}
