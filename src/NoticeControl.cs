/*
 * Downloads the notice version XML on start and parses it, logging any exception and disposing the
 * request in every case.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class NoticeControl : MonoBehaviour
{
    /// <summary>
    /// Static initialiser, so ConfigManager must be ready when this class is first touched.
    /// </summary>
    private static string versionFilePath = ManagerTemplate<ConfigManager>.instance.GetValue("Notice", "VersionFileURL");

    void Start()
    {
        StartCoroutine(_LoadVersionFile());
    }


    IEnumerator _LoadVersionFile()
    {
        // Time.deltaTime is appended as a query string to vary the URL.
        WWW www = new WWW(versionFilePath + "?" + Time.deltaTime);

        yield return www;

        try
        {
            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(www.text);
            }
        }
        catch (System.Exception e)
        {
            JZLog.Log(e);
        }
        finally
        {
            www.Dispose();
        }
    }
}
