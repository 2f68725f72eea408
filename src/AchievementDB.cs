/*
 * Serializable container for the Achievement entries that XmlManager saves to Achievement.xml.
 */
using UnityEngine;
using System.Collections.Generic;


public class AchievementDB {


    public List<Achievement> achievementIdList = new List<Achievement>();

}
