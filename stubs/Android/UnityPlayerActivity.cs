// Stands in for the game's Android activity (com.unity3d.player.UnityPlayer.currentActivity): device answers, SD-card file store, billing, Weibo sign-in.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Android
{
    /// <summary>The Java class com.unity3d.player.UnityPlayer: the current activity and the message path to the game.</summary>
    public static class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity { get { return UnityPlayerActivity.Current; } }

        /// <summary>As Java's UnityPlayer.UnitySendMessage: delivered at the start of the next frame.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string text)
        {
            Engine.Post(() => {
                GameObject go = GameObject.Find(objectName);
                if (go != null) go.SendMessage(methodName, text, SendMessageOptions.DontRequireReceiver);
            });
        }
    }

    public class UnityPlayerActivity
    {
        /// <summary>Name of the scene object the Java side sends its answers to (it holds PluginInterface).</summary>
        public const string MessageTarget = "PluginInterface";

        /// <summary>Test hook: the status the next billing request answers with (0 = paid), then back to null.
        /// Null (the default; no setting changes it) answers unpaid (-1).</summary>
        public static int? NextFeeStatus;
        /// <summary>Every billing and Weibo request, "name(arg,arg,...)", for tests and the host.</summary>
        public static readonly List<string> Requests = new List<string>();

        static UnityPlayerActivity s_current;
        public static UnityPlayerActivity Current { get { return s_current ?? (s_current = new UnityPlayerActivity()); } }

        /// <summary>Called from Engine.Reset: a fresh activity reading the settings again; test hooks cleared.</summary>
        public static void Reset()
        {
            NextFeeStatus = null;
            Requests.Clear();
            s_current = new UnityPlayerActivity();
        }

        /// <summary>The Android Back key: the activity's onBackPressed sends OnBackward (arrives next frame).</summary>
        public static void PressBack() { Send("OnBackward", ""); }

        // settings, read when the activity is created (Reset)
        readonly int channelIndex = Int("DEVICE_CHANNEL_INDEX", 11), payChannel = Int("DEVICE_PAY_CHANNEL", 3),
            netSignal = Int("DEVICE_NET_SIGNAL", 1), hasSim = Int("DEVICE_HAS_SIM", 1), smsCanPay = Int("DEVICE_SMS_CAN_PAY", 1),
            highSpeed = Int("DEVICE_HIGH_SPEED", 1), sdCardReady = Int("DEVICE_SDCARD_READY", 1), cmccMusic = Int("DEVICE_CMCC_MUSIC", 1);
        readonly string androidId = Engine.Setting("DEVICE_ANDROID_ID", "0123456789abcdef"),
            signSerial = Engine.Setting("DEVICE_SIGN_SERIAL", "0"),
            fromId = Engine.Setting("DEVICE_FROM_ID", "0"),
            weiboUserId = Engine.Setting("WEIBO_USER_ID", ""), weiboToken = Engine.Setting("WEIBO_TOKEN", ""),
            weiboUserName = Engine.Setting("WEIBO_USER_NAME", "weibo user"), weiboAvatar = Engine.Setting("WEIBO_AVATAR_URL", "");
        readonly string uniqueKey;
        bool uniqueKeySent;
        string sessionToken, sessionUid;   // the Weibo session the activity holds

        UnityPlayerActivity() { uniqueKey = Engine.Setting("DEVICE_UNIQUE_KEY", androidId); }

        static int Int(string name, int def)
        {
            int v;
            return int.TryParse(Engine.Setting(name, def.ToString()), out v) ? v : def;
        }

        static void Send(string method, string text) { UnityPlayer.UnitySendMessage(MessageTarget, method, text); }
        static void Note(string call, params object[] args) { Requests.Add(call + "(" + string.Join(",", args) + ")"); }

        // ---- device answers
        public int getNetworkType() { return channelIndex; }   // the build's channel index (CubeConst.CHANNEL_ID_INDEX_*)
        public int getPayChannel() { return payChannel; }
        public int WBCheckNetSignal() { return netSignal; }
        public int IsHasSIMCard() { return hasSim; }
        public int IsCMCCSMSCanPay() { return smsCanPay; }
        public int isHighSpeedDevice() { return highSpeed; }
        public int musicIsEnabledOfCMCCVersion() { return cmccMusic; }
        public string GetSignSerialNumber() { return signSerial; }
        public string getANDROID_ID(string dir) { return androidId; }
        public void cmccExitGameRequest() { Note("cmccExitGameRequest"); Application.Quit(); }

        // ---- file store: real files in the directory the game passes (persistentDataPath)
        public int SdCardIsReady() { return sdCardReady; }

        public int WriteSDCardFile(string fileName, string content, string dir)
        {
            if (sdCardReady != 1) return 0;
            try {
                Directory.CreateDirectory(Dir(dir));
                File.WriteAllText(Path.Combine(Dir(dir), fileName), content ?? "");
                return 1;
            } catch (Exception) { return 0; }
        }

        public string ReadSDCardFile(string fileName, string dir)
        {
            string path = Path.Combine(Dir(dir), fileName);
            return sdCardReady == 1 && File.Exists(path) ? File.ReadAllText(path) : null;
        }

        static string Dir(string dir) { return string.IsNullOrEmpty(dir) ? Application.persistentDataPath : dir; }

        // ---- billing: answers OnFeeCallback "uuid_gameMode_channelIdIndex_payChannel_payType_status"
        public void requestDoFee(int gameMode, int channelIdIndex, int payChannel, int payType, long uuid)
        { Fee("requestDoFee", gameMode, channelIdIndex, payChannel, payType, uuid, 0); }
        public void requestAlipayPay(int gameMode, int channelIdIndex, int payChannel, int payType, long uuid, long clientId)
        { Fee("requestAlipayPay", gameMode, channelIdIndex, payChannel, payType, uuid, clientId); }
        public void requestP360Pay(int gameMode, int channelIdIndex, int payChannel, int payType, long uuid, long clientId)
        { Fee("requestP360Pay", gameMode, channelIdIndex, payChannel, payType, uuid, clientId); }
        public void requestAnZhiPay(int gameMode, int channelIdIndex, int payChannel, int payType, long uuid, long clientId)
        { Fee("requestAnZhiPay", gameMode, channelIdIndex, payChannel, payType, uuid, clientId); }

        void Fee(string call, int gameMode, int channelIdIndex, int payChannel, int payType, long uuid, long clientId)
        {
            Note(call, gameMode, channelIdIndex, payChannel, payType, uuid, clientId);
            int status = NextFeeStatus ?? -1;   // unpaid unless a test's own call set it
            NextFeeStatus = null;
            Send("OnFeeCallback", uuid + "_" + gameMode + "_" + channelIdIndex + "_" + payChannel + "_" + payType + "_" + status);
        }

        // ---- Weibo sign-in stand-in
        public void WBInit(string appKey, string appSecret, string callbackUrl)
        {
            Note("WBInit", appKey);
            if (uniqueKeySent) return;   // the activity reports the device key once the game is up
            uniqueKeySent = true;
            Send("UpdateUniqueKey", uniqueKey + "$" + fromId);
        }

        public void WBRestoreSession(string token, string uid) { sessionToken = token; sessionUid = uid; }

        bool SessionValid { get { return weiboToken != "" && sessionToken == weiboToken && sessionUid == weiboUserId; } }

        public void WBLogin(long uuid)
        {
            Note("WBLogin", uuid);
            long uid;
            if (netSignal == 0 || weiboToken == "" || !long.TryParse(weiboUserId, out uid)) {
                Send("OnWeiboLoginFailed", uuid + ",-1");
                return;
            }
            sessionToken = weiboToken; sessionUid = weiboUserId;
            Send("OnWeiboLoginSuccessed", uuid + "," + uid + "," + weiboToken);
        }

        public void WBPost(long uuid, string content, string picture)
        {
            Note("WBPost", uuid);
            if (netSignal == 0) { Send("OnWeiboPost", uuid + ",-1"); return; }
            if (!SessionValid) { Send("OnWeiboPost", uuid + ",-2"); return; }   // -2: token out of date
            Directory.CreateDirectory(Application.persistentDataPath);
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "weibo_posts.txt"),
                weiboUserId + "\t" + (content ?? "").Replace("\n", "\\n") + "\n");
            Send("OnWeiboPost", uuid + ",0");
        }

        public void WBUserInfo()
        {
            Note("WBUserInfo");
            if (!SessionValid) return;
            Send("UpdateUserInfo", System.Text.Json.JsonSerializer.Serialize(
                new Dictionary<string, string> { { "id", weiboUserId }, { "name", weiboUserName }, { "profile_image_url", weiboAvatar } }));
        }
    }
}
