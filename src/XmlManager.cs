/*
 * Reads and writes the game's save data as XML, one file per record type: player, dare mode, six
 * level-mode groups, achievements and the local leaderboard. Each public Read/Save pair passes a
 * fixed file name and type to ReadData or SaveData. Those methods move the text through
 * PluginInterface and convert it with XmlSerializer via UTF-8 bytes. CheckFileExist and ClearData
 * use the same names, joined to the persistent data folder, through System.IO. Reads return null
 * and saves return false on failure, after logging.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;


public class XmlManager
{
	/// <summary>
	/// Names accepted by CheckFileExist; each value maps to one of the file name constants below.
	/// </summary>
	public enum XmlFileName
	{
		playerDataPath,
		dareModeDatapath,
		levelModeBigOne,
		levelModeBigTwo,
		levelModeBigThree,
		levelModeBigFour,
		levelModeBigFive,
		levelModeBigSix,
        achievementFileName,
        localLeaderboard
	};

	private const string m_playerDataPath = "PlayerDB.xml";

	private const string m_dareModePath   = "DareModeGame.xml";

	private const string m_levelModeOnePath = "LevelModeOne.xml";

	private const string m_levelModeTwoPath = "LevelModeTwo.xml";

	private const string m_levelModeThreePath = "LevelModeThree.xml";

	private const string m_levelModeFourPath  = "LevelModeFour.xml";

	private const string m_levelModeFivePath  = "LevelModeFive.xml";

	private const string m_levelModeSixPath   = "LevelModeSix.xml";

    private const string m_achievementPath = "Achievement.xml";

    private const string c_localLeaderboradPath = "LocalLeaderboard.xml";

	/// <summary>
	/// Folder used by CheckFileExist and ClearData; ReadData and SaveData give PluginInterface only
	/// the bare file name.
	/// </summary>
	static string m_filePath = Application.persistentDataPath + "/";

    public LocalLeaderbordDB ReadLocalLeaderboardData()
    {
        // Null whenever ReadData fails or gets no text.
        LocalLeaderbordDB db = ReadData(c_localLeaderboradPath, typeof(LocalLeaderbordDB)) as LocalLeaderbordDB;
        return db;
    }

    public bool SaveLocalLeaderboardData(LocalLeaderbordDB leaderbardDB)
    {
        // Returns the plugin's write result, or false if serialization throws.
        return SaveData(leaderbardDB, c_localLeaderboradPath);
    }

	public PlayerDB ReadPlayerData()
	{
		PlayerDB player = ReadData(m_playerDataPath, typeof(PlayerDB)) as PlayerDB;

		return player;
	}

	public bool SavePlayerData(PlayerDB player)
	{
        return SaveData(player, m_playerDataPath);
	}

    public AchievementDB ReadAchievementData()
    {
        AchievementDB achievementDB = ReadData(m_achievementPath, typeof(AchievementDB)) as AchievementDB;
        return achievementDB;
    }

    public bool SaveAchievementData(AchievementDB adb)
    {
        return SaveData(adb, m_achievementPath);
    }

	public DareModeDB ReadDareModeDB()
	{
		DareModeDB dareModeDB = ReadData(m_dareModePath, typeof(DareModeDB)) as DareModeDB;

		return dareModeDB;
	}

	public bool SaveDareModeDB(DareModeDB dareModeDB)
	{
		return SaveData(dareModeDB, m_dareModePath);
	}

	/// <summary>
	/// Maps bigLevel 1 to 6 onto its own file, e.g. 3 reads LevelModeThree.xml; any other value
	/// returns null without reading.
	/// </summary>
	public BigLevel ReadBigLevelModeDB(int bigLevel)
	{
		string tempPath = "";

		switch(bigLevel)
		{
		case 1:
			tempPath = m_levelModeOnePath;
			break;

		case 2:
			tempPath = m_levelModeTwoPath;
			break;
			
		case 3:
			tempPath = m_levelModeThreePath;
			break;
			
		case 4:
			tempPath = m_levelModeFourPath;
			break;
			
		case 5:
			tempPath = m_levelModeFivePath;
			break;
			
		case 6:
			tempPath = m_levelModeSixPath;
			break;
			
		}

		if(!tempPath.Equals(string.Empty))
		{
			BigLevel bigLevelObj  = ReadData(tempPath, typeof(BigLevel)) as BigLevel;
			
			return bigLevelObj;
		}
		else
		{

			return null;
		}
	}

	/// <summary>
	/// Uses the same 1 to 6 mapping as ReadBigLevelModeDB; an unmapped bigLevel returns false and
	/// writes nothing.
	/// </summary>
	public bool SaveBigLevelModeDB(int bigLevel,BigLevel bigLevelObj)
	{
		string tempPath = null;
		
		switch(bigLevel)
		{
		case 1:
			tempPath = m_levelModeOnePath;
			break;
			
		case 2:
			tempPath = m_levelModeTwoPath;
			break;
			
		case 3:
			tempPath = m_levelModeThreePath;
			break;
			
		case 4:
			tempPath = m_levelModeFourPath;
			break;
			
		case 5:
			tempPath = m_levelModeFivePath;
			break;
			
		case 6:
			tempPath = m_levelModeSixPath;
			break;
			
		}

		// Here null marks an unmapped level, where the read method uses the empty string.
		if(tempPath != null)
		{
			return SaveData(bigLevelObj, tempPath);		
		}
		
		return false;
	}

    /// <summary>
    /// Gets the raw XML text from PluginInterface.ReadSDCardFile by bare file name, then
    /// deserializes it as classType.
    /// </summary>
    private object ReadData(string p_FileName,Type classType)
    {
        try
        {
            string filePath = m_filePath + p_FileName;
            string xmlString = PluginInterface.ReadSDCardFile(p_FileName);
			
            // A null text, an exception from the plugin, and XmlSerializer rejecting malformed or
            // mismatched XML all yield null.
            if (xmlString != null)
            {

                object retval = this.DeserializeObject(xmlString, classType);
                return retval;
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
            return null;
        }

        return null;
    }

    /// <summary>
    /// Serializes pObject to an XML string and passes it, with the bare file name, to
    /// PluginInterface.WriteSDCardFile, returning its result. An exception during serialization or
    /// writing is logged and gives false.
    /// </summary>
    private bool SaveData(object pObject, string p_FileName)
    {
        try
        {
            string filePath = m_filePath + p_FileName;
            StreamWriter xmlFile;
            FileInfo file = new FileInfo(filePath);
            string xmlString = SerializeObject(pObject);
            return PluginInterface.WriteSDCardFile(p_FileName, xmlString);
        }
        catch (Exception e)
        {
            Debug.Log(e);
            return false;
        }
    }

    /// <summary>
    /// XmlSerializer writes through an XmlTextWriter into a memory stream; BaseStream is that same
    /// stream, and its bytes are decoded as UTF-8 into the returned string.
    /// </summary>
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

    /// <summary>
    /// Reverse of SerializeObject; it throws InvalidOperationException when the text is not valid
    /// XML for classType, which ReadData catches.
    /// </summary>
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

    /// <summary>
    /// Paired with UTF8ByteArrayToString so both directions use the same UTF-8 encoding.
    /// </summary>
    private Byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        Byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    /// <summary>
    /// Tests the file directly under the persistent data folder; a value with no case leaves the
    /// folder path alone, for which File.Exists returns false.
    /// </summary>
    public static bool CheckFileExist(XmlFileName fileName)
    {
        string path = m_filePath;
        switch (fileName)
        {
            case XmlFileName.playerDataPath:
                path += m_playerDataPath;
                break;

            case XmlFileName.dareModeDatapath:
                path += m_dareModePath;
                break;

            case XmlFileName.levelModeBigOne:
                path += m_levelModeOnePath;
                break;

            case XmlFileName.levelModeBigTwo:
                path += m_levelModeTwoPath;
                break;

            case XmlFileName.levelModeBigThree:
                path += m_levelModeThreePath;
                break;

            case XmlFileName.levelModeBigFour:
                path += m_levelModeFourPath;
                break;
            case XmlFileName.levelModeBigFive:
                path += m_levelModeFivePath;
                break;
            case XmlFileName.levelModeBigSix:
                path += m_levelModeSixPath;
                break;
            case XmlFileName.achievementFileName:
                path += m_achievementPath;
                break;
            case XmlFileName.localLeaderboard:
                path += c_localLeaderboradPath;
                break;
            default:
                break;
        }
        return File.Exists(path);
    }

    // 清除游戏数据
    public void ClearData()
    {
        // Lists all ten save files in the persistent data folder so each is deleted;
        // FileInfo.Delete does nothing for a file that does not exist, so missing files are
        // skipped without error.
        List<string> _filePathList = new List<string>();
        _filePathList.Add(m_filePath + m_playerDataPath);
        _filePathList.Add(m_filePath + m_dareModePath);
        _filePathList.Add(m_filePath + m_levelModeOnePath);
        _filePathList.Add(m_filePath + m_levelModeTwoPath);
        _filePathList.Add(m_filePath + m_levelModeThreePath);
        _filePathList.Add(m_filePath + m_levelModeFourPath);
        _filePathList.Add(m_filePath + m_levelModeFivePath);
        _filePathList.Add(m_filePath + m_levelModeSixPath);
        _filePathList.Add(m_filePath + m_achievementPath);
        _filePathList.Add(m_filePath + c_localLeaderboradPath);
        //删除文件
        FileInfo fileInfo = null;
        foreach (string item in _filePathList)
        {
            fileInfo = new FileInfo(item);
            fileInfo.Delete();
        }
    }
}
