/*
 * Holds payment-related values for a button. Each integer defaults to -1 and the string defaults
 * to empty.
 */
using UnityEngine;

public class PayInfoBindBtn : MonoBehaviour
{
    public int gameMode = -1;
    public int channelIdIndex = -1;
    public int payType = -1;
    public int processNum = -1;
    public string arg = string.Empty;
}
