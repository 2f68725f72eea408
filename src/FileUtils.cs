/*
 * Loads id–text pairs from FileContent.xml in Unity's streaming assets by XML deserialization into
 * FileObject, and looks text up by id. ReadData picks the loading route by platform. Android reads
 * through WWW, since the streaming assets there sit inside the package; every other platform opens
 * the file directly. The text is then turned back into an object by DeserializeObject.
 * SerializeObject and SaveData go the other way, writing an object as UTF-8 XML text. Failures are
 * logged and surface as null or false rather than as exceptions.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class FileUtils
{
	
	private const string m_file_Name = "FileContent.xml";
	/// <summary>
	/// Used to build the direct file path for non-Android reads and for SaveData; the Android route
	/// builds its path with Path.Combine instead.
	/// </summary>
	private static string m_filePath = Application.streamingAssetsPath + "/";
	
	public FileUtils ()
	{
	}
	
	/// <summary>
	/// Re-reads and parses the whole file on every call. It returns the first entry whose id
	/// matches, or null when the file can't be loaded or no id matches.
	/// </summary>
	public string GetContentById(int id)
	{
		FileObject fileObject = ReadFileObject();
		if (fileObject != null) {
			foreach (FileContentObject fco in fileObject.contentList) {
				if (fco.id == id) {
					return fco.content;
				}
			}
		}
		return null;
	}
	
	public FileObject ReadFileObject ()
	{
		FileObject fileObject = ReadData (typeof(FileObject)) as FileObject;
		return fileObject;
	}
	
	// 返回类型为classType类型的对象
	private object ReadData (System.Type classType)
	{
		try {
			string path = m_filePath + m_file_Name;
			string xmlizedString = string.Empty;
			// Every platform other than Android, the default included, takes the direct file
			// route.
			int platform = 0;
			switch (Application.platform) {
			case RuntimePlatform.Android:
				platform = 1;
				break;
			case RuntimePlatform.IPhonePlayer:
				platform = 2;
				break;
			default:
				platform = 2;
				break;
			}
			switch (platform) {
			case 1:
				{
					string filePath = System.IO.Path.Combine (Application.streamingAssetsPath, m_file_Name);
					WWW www = new WWW (filePath);
					// Spins until the download finishes, so the calling thread waits for the whole
					// file.
					while (!www.isDone) {
					}
					if (www.error != null) {
						ScreenLog.Log (www.error);
						return null;
					}
					xmlizedString = www.text;
				}
				break;
			case 2:
				{
					StreamReader streamReader = File.OpenText (path);
					// Only the first line of the file is read and parsed.
					xmlizedString = streamReader.ReadLine ();
					streamReader.Close ();
				}
				break;
			}
			object backObject = DeserializeObject (xmlizedString, classType);
			return backObject;
		} catch (System.Exception e) {
			// A missing file or invalid XML is logged here and the caller receives null.
			UnityEngine.Debug.Log (e);
		}
		return null;
	}
	
	// 把pObject类型对象存储到p_FileName文件中
	private bool SaveData (object pObject, string p_FileName)
	{		
		try {
			string path = m_filePath + p_FileName;
			StreamWriter streamWriter;
			FileInfo t = new FileInfo (path);
			// FileInfo.Delete does nothing when no file exists, so the first save simply creates
			// it.
			t.Delete ();
			streamWriter = t.CreateText ();
			string xmlizedString = SerializeObject (pObject);
			streamWriter.WriteLine (xmlizedString);
			streamWriter.Close ();
			return true;
		} catch (System.Exception e) {
			UnityEngine.Debug.Log (e);
			return false;
		}
	}

	// 序列化对象 
	private string SerializeObject (object pObject)
	{
		string XmlizedString = string.Empty;
		MemoryStream memoryStream = new MemoryStream ();
		// The serializer is built for the object's runtime type, so the XML root matches that
		// class.
		XmlSerializer xs = new XmlSerializer (pObject.GetType ());
		XmlTextWriter xmlTextWriter = new XmlTextWriter (memoryStream, Encoding.UTF8);
		xs.Serialize (xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString (memoryStream.ToArray ());
		return XmlizedString;
	}

	// 反序列化对象 
	private object DeserializeObject (string pXmlizedString, System.Type classType)
	{
		XmlSerializer xs = new XmlSerializer (classType);
		MemoryStream memoryStream = new MemoryStream (StringToUTF8ByteArray (pXmlizedString));
		XmlReaderSettings settings = new XmlReaderSettings ();
		// With no resolver, the reader fetches no external resources named in the XML.
		settings.XmlResolver = null;
		XmlReader xmlReader = XmlReader.Create (memoryStream, settings);
		return xs.Deserialize (xmlReader);
	}
	
	// 将UFT8格式的字符数组转换为字符串 
	private string UTF8ByteArrayToString (byte[] characters)
	{
		UTF8Encoding encoding = new UTF8Encoding ();
		string constructedString = encoding.GetString (characters);
		return constructedString;
	}
	
	// 将字符串转换为UFT8格式的字符数组
	private byte[] StringToUTF8ByteArray (string pXmlString)
	{
		UTF8Encoding encoding = new UTF8Encoding ();
		byte[] byteArray = encoding.GetBytes (pXmlString);
		return byteArray;
	}
}
