/*
 * Loads the read-only achievement name table from the StreamingAssets folder and turns it into an
 * AchievementNameDB through XmlSerializer. ReadAchievementNameDBData is the public entry point. It
 * hands ReadData a file name and a target type, and ReadData picks how to fetch the raw text by
 * platform. DeserializeObject then converts that text via UTF-8 bytes. Failures are logged and
 * come back as null rather than as exceptions, so callers must null-check.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Root object deserialized from AchievementNameList.xml; the list is created up front, so a
/// document without entries still gives an empty list.
/// </summary>
public class AchievementNameDB
{
    public List<AchievementName> nameList = new List<AchievementName>();
}

public class AchievementName
{
    public int id;
    public int bgId;
    public string name;
    public string des;
}

public class AchievementXmlManager  {

    public enum XmlFileName
    {
        Achievement
    };

    private const string m_achievement = "AchievementNameList.xml";

    static string m_filePath = Application.streamingAssetsPath + "/";

    public AchievementNameDB ReadAchievementNameDBData()
    {
        // The as cast gives null whenever ReadData returns null after a failure.
        AchievementNameDB nameDB = ReadData(m_achievement, typeof(AchievementNameDB)) as AchievementNameDB;
        return nameDB;
    }

    private object ReadData(string p_FileName, Type classType)
    {
        try
        {
            string filePath = m_filePath + p_FileName;
			string xmlString = string.Empty;
			int platformFlag = 0;
			// Android maps to 1 and is fetched through WWW; iPhone and every other platform,
			// editor included, map to 2 and use a direct file read.
			switch(Application.platform)
			{
			case RuntimePlatform.Android:
				platformFlag = 1;
				break;
			case RuntimePlatform.IPhonePlayer:
				platformFlag = 2;
				break;
			default:
				 platformFlag = 2;
				break;
			}
			switch(platformFlag)
			{
			case 1:
				string path = Path.Combine (Application.streamingAssetsPath, m_achievement);
				WWW www = new WWW (path);
				// Busy-waits on the request inside this call, blocking the thread until the
				// download finishes or fails.
				while (!www.isDone) {}
				if(www.error != null)
				{
					ScreenLog.Log(www.error);
					return null;
				}
				xmlString = www.text;
				break;
			case 2:
				// Open the file to read from.
				StreamReader sr = File.OpenText (filePath);
				// Only the first line is read, so the whole XML document must sit on a single line
				// for deserialization to see all of it.
				xmlString = sr.ReadLine ();
				sr.Close ();
				break;
			}
            object retval = this.DeserializeObject(xmlString, classType);
            return retval;
        }
        catch (Exception e)
        {
            // A missing file or XML that does not fit classType lands here and becomes null.
            Debug.Log(e);
            return null;
        }
    }

    private bool SaveData(object pObject, string p_FileName)
    {
        try
        {
            string filePath = m_filePath + p_FileName;
            StreamWriter xmlFile;
            FileInfo file = new FileInfo(filePath);
            file.Delete();
            xmlFile = file.CreateText();
            string xmlString = SerializeObject(pObject);
            xmlFile.WriteLine(xmlString);
            xmlFile.Close();
            return true;
        }
        catch (Exception e)
        {
            Debug.Log(e);
            return false;
        }
    }

    private string SerializeObject(object pObject)
    {
        string XmlizedString = string.Empty;
        MemoryStream memoryStream = new MemoryStream();
        XmlSerializer xs = new XmlSerializer(pObject.GetType());
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }

    private object DeserializeObject(string pXmlizedString, Type classType)
    {
        XmlSerializer xs = new XmlSerializer(classType);
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        return xs.Deserialize(memoryStream);
    }

    private string UTF8ByteArrayToString(Byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        String constructedString = encoding.GetString(characters);
        return (constructedString);
    }

    private Byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        Byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    /// <summary>
    /// Checks the file on disk; a value with no case leaves only the folder path, for which
    /// File.Exists returns false.
    /// </summary>
    public static bool CheckFileExist(XmlFileName fileName)
    {
        string path = m_filePath;
        switch (fileName)
        {
            case XmlFileName.Achievement:
                path += m_achievement;
                break;
            default:
                break;
        }
        return File.Exists(path);
    }
}
