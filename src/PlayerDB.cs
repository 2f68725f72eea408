/*
 * XML-serialized player save record kept in PlayerDB.xml by XmlManager, holding progress, sound
 * setting, coins, guide flags and props.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDB {

    public int readDataFlag;

    public int level;

    public int score;

    public bool isOFFSound;
    
    // 普通模式最高分数
    public int Level_Mode_Top_Score;
    
    // 极限模式最高分数
    public int Dare_Mode_Top_Score; 

    public bool isUsedProp;

    public int coinsCount;

    public int NoviceGuideSign_1;

    public int NoviceGuideSign_2;

    public int NoviceGuideSign_3;

    public int NoviceGuideSign_4;

    public List<PropInfo> propList = new List<PropInfo>();

    /// <summary>
    /// Required by XmlSerializer; the three-argument form sets only its three fields and leaves the
    /// rest at defaults.
    /// </summary>
    public PlayerDB() { }

	public PlayerDB(int readDataFlag ,int level ,int score)
    {
        this.readDataFlag = readDataFlag;

		this.level = level;

		this.score = score;
	}
}
