/*
 * Container of LocalLeaderboard entries saved to LocalLeaderboard.xml by XmlManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalLeaderbordDB {

    public List<LocalLeaderboard> leaderboardList = new List<LocalLeaderboard>();
}
