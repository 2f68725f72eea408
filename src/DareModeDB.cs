/*
 * XML-serialized dare-mode score and level record, stored in DareModeGame.xml.
 */
using UnityEngine;


public class DareModeDB  {

    public int lastTopScore = 0;
    public int lastLevel  = 0;
    public int lastScore  = 0;
    public bool isPassLevel = false;
    public string lastLevelStr = string.Empty;

    /// <summary>
    /// Needed by XmlSerializer, which requires a public parameterless constructor.
    /// </summary>
    public DareModeDB()
    {

    }

    public DareModeDB(string lastLevelStr,int lastTopScore)
    {
        this.lastLevelStr = lastLevelStr;
        this.lastTopScore = lastTopScore;
    }
}
