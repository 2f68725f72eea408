/*
 * Bridges the Unity game to the Android activity through JNI calls on `currentActivity`, and holds
 * the one shared instance kept across scene loads. Login, post and payment requests each get an id
 * from `Util.currentTimeMillis()`, and their callback is stored under that id in a dictionary.
 * Handler methods later receive one delimited string, parse the id back out, find the pending
 * entry and invoke it. The class also loads a key=value string table, picks the quality level,
 * queries device and SIM state, stores values on the SD card under hashed names, and routes the
 * back key to the `LevelManager` object using `CubeConst` bit flags. `Awake` must have run before
 * any static entry point that dereferences `Instance`.
 */
using JalriTo.Utils;
using JalriTo.Board;
using JalriTo.Board.Database;
using JalriTo.UI;

using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class PluginInterface : MonoBehaviour {

	/// <summary>
	/// Receives the status that `OnWeiboPost` parses from the result string, together with the
	/// caller's argument.
	/// </summary>
	public delegate void PLUGIN_WEIBO_POST_CALLBACK(int status, System.Object callbackArg);
	/// <summary>
	/// Keeps the content and picture alongside the callback so that `_weiboPostRetry` can resend
	/// the same post under the same id.
	/// </summary>
	private class WeiboPostInfo {
		internal PLUGIN_WEIBO_POST_CALLBACK m_weiboPostCallback;
		internal System.Object m_weiboPostCallbackArg;
		internal string m_content = string.Empty;
		internal string m_picture = string.Empty;
	}

	public delegate void PLUGIN_WEIBO_LOGIN_CALLBACK(int status, System.Object callbackArg);
	private class WeiboLoginInfo {
		internal PLUGIN_WEIBO_LOGIN_CALLBACK m_weiboLoginCallback;
		internal System.Object m_weiboLoginCallbackArg;
	}

	/// <summary>
	/// The payment parameters are echoed back from the result string to the callback, and status
	/// comes last; `EditorTest` passes 0 for status.
	/// </summary>
	public delegate void PLUGIN_PAY_RELEASE_LOCK_CALLBACK(int gameMode, int channelIdIndex, int payChannel, int payType, int status, System.Object callbackArg);	
	private class PayReleaseLockInfo {
		internal PLUGIN_PAY_RELEASE_LOCK_CALLBACK m_payReleaseLockCallback;
		internal System.Object m_payReleaseLockCallbackArg;
	}
	
	// weibo appkey
	public static string APP_KEY = "YOUR_WEIBO_APP_KEY";
	public static string APP_SECRET = "YOUR_WEIBO_APP_SECRET";

	public static string CALLBACK_URL = "http://203.0.113.10:10010/callback";
	public const int NONE_SIGNAL = 0; // GetNetSignal() with no network
	public const string PLUGIN_WEIBO_SINA = "sina"; // picture argument of WeiboPost (ignored there)
	/// <summary>
	/// A value of -1 means the device has not been asked yet. `UseQualityHigh` caches the answer
	/// here, and only 1 counts as high.
	/// </summary>
	static int m_highQualityFlag = -1;
	
	/// <summary>
	/// Set by the first `Awake`. Every static wrapper that calls `Instance.` needs this to be
	/// non-null.
	/// </summary>
	public static PluginInterface Instance;
	/// <summary>
	/// Set by `_weiboLogin` and cleared by either login result handler, so a second login cannot
	/// start while one is pending.
	/// </summary>
	public static bool isInLoginProgress = false;
	
	int m_highScore; 
	
	int m_ie0;
	int m_ie1;
	int m_ie2;
	int m_ie3;
	
	int m_pageCurAll = -1;
	int m_pageCurFriend = -1;
	int m_pageCountAll = 1;
	int m_pageCountFriend = 1;
	
	/// <summary>
	/// Filled by `_initStringDefine` and read by `GetString`; keys and values are stored trimmed.
	/// </summary>
	Dictionary<string, string> m_stringDefine;
	/// <summary>
	/// The pending-request tables are keyed by millisecond ids, so two requests of one kind started
	/// in the same millisecond would collide in `Add`, which throws on a duplicate key.
	/// </summary>
	Dictionary<long, WeiboPostInfo> m_weiboPostQueue;
	Dictionary<long, WeiboLoginInfo> m_weiboLoginQueue;
	Dictionary<long, PayReleaseLockInfo> m_payQueue;

	/// <summary>
	/// Keeps a single instance. A later copy destroys its own GameObject, and the first copy builds
	/// the string table, quality setting and queues.
	/// </summary>
	void Awake()
	{
		if (null == Instance) {
			Debug.Log("file path:" + Application.persistentDataPath);
			Instance = this;
			m_stringDefine = new Dictionary<string, string>();
			_initStringDefine("chinese");
			
			// The first call to `UseQualityHigh` asks the Java side. A high-speed device gets
			// quality level 1, and every other device gets level 0.
			if (!UseQualityHigh())
			{
				QualitySettings.SetQualityLevel(0);
			}
			else
			{
				QualitySettings.SetQualityLevel(1);
			}
						
			m_weiboPostQueue = new Dictionary<long, WeiboPostInfo>();
			m_weiboLoginQueue = new Dictionary<long, WeiboLoginInfo>();
			
			m_payQueue = new Dictionary<long, PayReleaseLockInfo>();
			
			// Keeps the bridge and its pending queues alive across scene loads, so results for
			// requests made in an earlier scene still find their entries.
			DontDestroyOnLoad(gameObject);
		}
		else{
			DestroyObject(gameObject);
		}
	}
	
	/// <summary>
	/// Reads `string_&lt;language&gt;.txt` from streaming assets. When the path is a URL (contains
	/// "://", as inside an APK), `File` cannot read it, so `WWW` is polled in a busy loop that
	/// blocks until the download finishes.
	/// </summary>
	void _initStringDefine(string language)
	{
		string tempPath = Path.Combine(Application.streamingAssetsPath, "string_" + language + ".txt");
		
		string fileString = string.Empty;
		
		if(tempPath.Contains("://")){
			WWW www = new WWW(tempPath); 
			while (!www.isDone) {}
				
			fileString = www.text;
		}
		else{
			fileString = File.ReadAllText(tempPath);
		}
			
		StringReader str = new StringReader(fileString);
		int lineNumber = 1;
		string line;
		while ((line = str.ReadLine())!= null)  
		{     
			if(line.StartsWith("#")) 
			{
				lineNumber++;
				continue;
			}
			
			if(line.Trim().Length == 0){
				lineNumber++;
				continue;
			}

			// A line must contain exactly one '=' to be kept. For example, "a = b" stores key "a"
			// and value "b", while "a=b=c" splits into 3 parts and is skipped. A repeated key
			// makes `Add` throw, which stops the load.
			string[] lineData = line.Split(new char[]{'='});
			if(2 == lineData.Length) {
				m_stringDefine.Add(lineData[0].Trim(), lineData[1].Trim());
			}
			
			lineNumber++;
		}
	}
	
	/// <summary>
	/// Returns null both when the bridge is not initialised and when the key is absent, so callers
	/// cannot tell these two cases apart.
	/// </summary>
	public static string GetString(string key){
		if(Instance == null){
			return null;
		}
		
		if(Instance.m_stringDefine.ContainsKey(key)){
			return Instance.m_stringDefine[key];
		}
		
		return null;
	}
	
	/// <summary>
	/// Initialises the Weibo SDK on the Java side, then restores the saved session from the stored
	/// token and id (the id is sent as a string). It also starts Unity Social authentication and
	/// ignores the result.
	/// </summary>
	void Start(){
		AndroidJNI.AttachCurrentThread();
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("WBInit", APP_KEY, APP_SECRET, CALLBACK_URL);
				jo.Call("WBRestoreSession", WeiboBoard.GetAccessToken(), "" + WeiboBoard.GetWeiboId());
			}
		}
		
		if(!Social.localUser.authenticated){
			Social.localUser.Authenticate( delegate(bool success){} );
		}
	}
	
	/// <summary>
	/// Returns false without doing anything while a login is pending. A callback is queued only if
	/// it is non-null, but the flag is set and `WBLogin` is sent with the id either way.
	/// </summary>
	bool _weiboLogin(PLUGIN_WEIBO_LOGIN_CALLBACK callback, System.Object callbackArg)
	{
		if(isInLoginProgress){
			return false;
		}

		long uuid = Util.currentTimeMillis();

		if(null != callback){
			WeiboLoginInfo info = new WeiboLoginInfo();
			info.m_weiboLoginCallback = callback;
			info.m_weiboLoginCallbackArg = callbackArg;

			m_weiboLoginQueue.Add(uuid, info);
		}
		
		isInLoginProgress = true;

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("WBLogin", uuid);
			}
		}
		
		return true;
	}

	/// <summary>
	/// Dispatches on the channel index. Indexes 0-2 do nothing; 3 uses the 360 route for
	/// `payTypeMode` 2; 8 uses AnZhi; 4-7, 9 and every other value use Alipay. `payTypeMode` 1
	/// always goes to `_doFee`, and any other mode does nothing, so the callback never fires.
	/// Example: channel 8 with mode 2 reaches `requestAnZhiPay`.
	/// </summary>
	public static void DoFee(int gameMode, int payTypeMode, int channelIdIndex, int payChannel, int payType, PLUGIN_PAY_RELEASE_LOCK_CALLBACK callback, System.Object callbackArg){
		switch(channelIdIndex){
            case 0:
			case 1:
            case 2:
			{
				break;
			}
            case 3:
			{
				switch(payTypeMode){
					case 1:
					{
						 Instance._doFee(gameMode, channelIdIndex, payChannel, payType, callback, callbackArg);
					}
					break;
					case 2:
					{
						Instance._doFee360Alipay(gameMode, channelIdIndex, payChannel, payType, callback, callbackArg);
					}
					break;
				}
				
				break;
			}
			case 4:
			case 5:
			case 6:
			case 7:
			case 9:
			{
				switch(payTypeMode){
					case 1:
					{
						 Instance._doFee(gameMode, channelIdIndex, payChannel, payType, callback, callbackArg);
					}
					break;
					case 2:
					{
						Instance._doFeeAlipay(gameMode, channelIdIndex, payChannel, payType, callback, callbackArg);
					}
					break;
				}
				
				break;
			}
			case 8:
			{
				switch(payTypeMode){
					case 1:
					{
						 Instance._doFee(gameMode, channelIdIndex, payChannel, payType, callback, callbackArg);
					}
					break;
					case 2:
					{
						Instance._doFeeAnZhiPay(gameMode, channelIdIndex, payChannel, payType, callback, callbackArg);
					}
					break;
				}
				
				break;
			}
            default:
            {
				switch (payTypeMode)
				{
					case 1:
						{
							 Instance._doFee(gameMode, channelIdIndex, payChannel, payType, callback, callbackArg);
						}
						break;
					case 2:
						{
						   Instance._doFeeAlipay(gameMode, channelIdIndex, payChannel, payType, callback, callbackArg);
						}
						break;
				}

                break;
            }
        }
	}

	// This just simulate a fee success and release the lock
	static void EditorTest(int gameMode, int payTypeMode, int channelIdIndex, int payChannel, int payType, PLUGIN_PAY_RELEASE_LOCK_CALLBACK callback, System.Object callbackArg){
		int status = 0;
		Debug.Log("game mode:" + gameMode + " payTypeMode:" + payTypeMode + " channel id index:" + channelIdIndex + "  payChannel:" + payChannel + " payType:" + payType);
		// Calls the callback at once on the caller's thread, without queueing it or checking it
		// for null.
		callback(gameMode, channelIdIndex, payChannel, payType, status, callbackArg);
	}

	/// <summary>
	/// Queues the callback under a fresh id and passes that id to `requestDoFee`, so that
	/// `OnFeeCallback` can match the result. With a null callback nothing is queued, and the result
	/// is ignored when it arrives.
	/// </summary>
	void _doFee(int gameMode, int channelIdIndex, int payChannel, int payType, PLUGIN_PAY_RELEASE_LOCK_CALLBACK callback, System.Object callbackArg){
		long uuid = Util.currentTimeMillis();

		if(null != callback){
			PayReleaseLockInfo info = new PayReleaseLockInfo();
			info.m_payReleaseLockCallback = callback;
			info.m_payReleaseLockCallbackArg = callbackArg;

			m_payQueue.Add(uuid, info);
		}
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("requestDoFee", gameMode, channelIdIndex, payChannel, payType, uuid);
			}
		}
	}

	/// <summary>
	/// Like `_doFee`, but it also sends the client id from `WeiboBoard`. That id is read only when
	/// a callback is queued, and 0 is sent otherwise.
	/// </summary>
	void _doFeeAlipay(int gameMode, int channelIdIndex, int payChannel, int payType, PLUGIN_PAY_RELEASE_LOCK_CALLBACK callback, System.Object callbackArg){
		long uuid = Util.currentTimeMillis();
		long clientId = 0;

		if(null != callback){
			PayReleaseLockInfo info = new PayReleaseLockInfo();
			info.m_payReleaseLockCallback = callback;
			info.m_payReleaseLockCallbackArg = callbackArg;

			m_payQueue.Add(uuid, info);

			clientId = WeiboBoard.GetClientId();
		}
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("requestAlipayPay", gameMode, channelIdIndex, payChannel, payType, uuid, clientId);
			}
		}
	}

	/// <summary>
	/// Same queueing and client-id rule as `_doFeeAlipay`, but the request goes to the AnZhi method
	/// on the Java side.
	/// </summary>
	void _doFeeAnZhiPay(int gameMode, int channelIdIndex, int payChannel, int payType, PLUGIN_PAY_RELEASE_LOCK_CALLBACK callback, System.Object callbackArg){
		long uuid = Util.currentTimeMillis();
		long clientId = 0;

		if (null != callback)
		{
			PayReleaseLockInfo info = new PayReleaseLockInfo();
			info.m_payReleaseLockCallback = callback;
			info.m_payReleaseLockCallbackArg = callbackArg;

			m_payQueue.Add(uuid, info);

			clientId = WeiboBoard.GetClientId();
		}

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("requestAnZhiPay", gameMode, channelIdIndex, payChannel, payType, uuid, clientId);
			}
		}
	}

	/// <summary>
	/// Same queueing and client-id rule as `_doFeeAlipay`, but the request goes to the 360 method
	/// on the Java side.
	/// </summary>
	void _doFee360Alipay(int gameMode, int channelIdIndex, int payChannel, int payType, PLUGIN_PAY_RELEASE_LOCK_CALLBACK callback, System.Object callbackArg){
		long uuid = Util.currentTimeMillis();
		long clientId = 0;

		if(null != callback){
			PayReleaseLockInfo info = new PayReleaseLockInfo();
			info.m_payReleaseLockCallback = callback;
			info.m_payReleaseLockCallbackArg = callbackArg;

			m_payQueue.Add(uuid, info);

			clientId = WeiboBoard.GetClientId();
		}
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("requestP360Pay", gameMode, channelIdIndex, payChannel, payType, uuid, clientId);
			}
		}
	}

	/// <summary>
	/// Expects "uuid_gameMode_channelIdIndex_payChannel_payType_status". For example,
	/// "42_1_4_2_3_0" gives id 42 and status 0. Fewer than six parts throws
	/// `IndexOutOfRangeException`, and non-numeric parts throw `FormatException`.
	/// </summary>
	void OnFeeCallback(string result){
		string[] split = result.Split("_".ToCharArray());
		
		long uuid = long.Parse(split[0]);
		int gameMode = int.Parse(split[1]);
		int channelIdIndex = int.Parse(split[2]);
		int payChannel = int.Parse(split[3]);
		int payType = int.Parse(split[4]);
		int status = int.Parse(split[5]);
		
		PayReleaseLockInfo info = null;
		m_payQueue.TryGetValue(uuid, out info);
		if(null == info){
			return;
		}

		// The callback runs before `Remove`, so if it throws, the entry stays queued.
		info.m_payReleaseLockCallback(gameMode, channelIdIndex, payChannel, payType, status, info.m_payReleaseLockCallbackArg);
		
		m_payQueue.Remove(uuid);
	}

	/// <summary>
	/// Asks the Java side to exit only when the channel flag is 0; for any other channel it does
	/// nothing.
	/// </summary>
	public static void cmccExitGame()
	{
        if (CubeConst.CHANNEL_ID_FLAG == 0)
        {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("cmccExitGameRequest");
				}
			}
		}
	}	

	/// <summary>
	/// Returns the Java answer only when the channel flag is 0, and returns 1 for every other
	/// channel.
	/// </summary>
	public static int GameMusicIsEnabledOfCMCC_Version()
	{
        if (CubeConst.CHANNEL_ID_FLAG == 0)
        {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					int status = jo.Call<int>("musicIsEnabledOfCMCCVersion");
					return status;
				}
			}
        }
        return 1;
	}

	/// <summary>
	/// Returns the Java `getNetworkType` value. It copies that value into
	/// `CubeConst.CHANNEL_ID_FLAG` only while the flag is still negative, so an earlier
	/// non-negative flag is kept.
	/// </summary>
	public static int GetChannelIDIndex()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				int status = jo.Call<int>("getNetworkType");

                if (CubeConst.CHANNEL_ID_FLAG < 0)
                {
                    CubeConst.CHANNEL_ID_FLAG = status;
                }

				return status;
			}
		}
	}
    /// <summary>
    /// Only a Java status of 1 means a SIM is present. The answer is also cached in
    /// `CubeConst.IS_HAS_SIM_CARD`.
    /// </summary>
    public static bool IsHasSimCard()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                int status = jo.Call<int>("IsHasSIMCard");

                if (1 == status)
                {
                    CubeConst.IS_HAS_SIM_CARD = true;
                    return true;
                }
                else 
                {
                    CubeConst.IS_HAS_SIM_CARD = false;
                    return false;
                }
                
            }
        }
    }

    /// <summary>
    /// Only a Java status of 1 returns true; every other status returns false.
    /// </summary>
    public static bool IsCMCCSMSCanPay()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                int status = jo.Call<int>("IsCMCCSMSCanPay");
                if (1 == status)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }
    }
	public static int GetDynamicPayChannelID()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				int status = jo.Call<int>("getPayChannel");
				return status;
			}
		}
	}

	public static int GetNetSignal()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				int status = jo.Call<int>("WBCheckNetSignal");
				return status;
			}
		}
	}

	/// <summary>
	/// Asks the device only while the cached flag is -1. If Java itself returns -1, the next call
	/// asks again. Any value other than 1 yields false.
	/// </summary>
	public static bool UseQualityHigh()
	{
		if(m_highQualityFlag == -1){
			// evaluate the equipment capacity
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					m_highQualityFlag = jo.Call<int>("isHighSpeedDevice");
				}
			}
		}
		
		if(m_highQualityFlag == 1){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns false while a login is already pending. Otherwise the result arrives later through
	/// the queued callback.
	/// </summary>
	public static bool WeiBoLogin(PLUGIN_WEIBO_LOGIN_CALLBACK callback, object callbackArg)
	{
		return Instance._weiboLogin(callback, callbackArg);
	}
	
	/// <summary>
	/// Expects "uuid,status". The in-progress flag is cleared before the lookup, so even an unknown
	/// id ends the login. The entry is removed before its callback runs.
	/// </summary>
	void OnWeiboLoginFailed(string param){
		isInLoginProgress = false;
		
		string[] split = param.Split(",".ToCharArray());	
		long uuid = long.Parse(split[0]);
		int status = int.Parse(split[1]);
		
		WeiboLoginInfo info = null;
		m_weiboLoginQueue.TryGetValue(uuid, out info);
		if(null == info){
			return;
		}
		
		m_weiboLoginQueue.Remove(uuid);

		info.m_weiboLoginCallback(status, info.m_weiboLoginCallbackArg);
	}

	/// <summary>
	/// Expects "uuid,weiboId,accessToken", and the token is exactly the third comma field. The
	/// login callback is not called here. The id string goes to `Bind` as its argument so that
	/// `onBind` can find the pending login, and any queued posts are then resent.
	/// </summary>
	void OnWeiboLoginSuccessed(string param){
		isInLoginProgress = false;
		
		string[] split = param.Split(",".ToCharArray());	
		long uuid = long.Parse(split[0]);

		long weiboId = long.Parse(split[1]);
		string accessToken = split[2];

		WeiboBoard.SetWeiboId(weiboId);
		WeiboBoard.SetAccessToken(accessToken);
		
		WeiboBoard.Bind(onBind, uuid.ToString());
		
		WeiboPostRetry();
	}
	
	/// <summary>
	/// Keeps an existing `UserInfo` and its scores, or starts one with zero scores. It overwrites
	/// only the name and picture from the JSON, preferring `avatar_large` over `profile_image_url`.
	/// </summary>
	void UpdateUserInfo(string json){
		UserInfo info = WeiboBoard.GetUserInfo();
		if(null == info)
		{
			info = new UserInfo();
			info.highscore = 0;
			
			info.i_extra_0 = 0;
			info.i_extra_1 = 0;
			info.i_extra_2 = 0;
			info.i_extra_3 = 0;
		}

		Hashtable ht = (Hashtable)MiniJSON.JsonDecode(json);
		info.name = (string)ht["name"];
		if(ht.ContainsKey("avatar_large"))
        {
			info.picture =(string) ht["avatar_large"];
        }
		else
		{
			info.picture = (string)ht["profile_image_url"];
		}

		WeiboBoard.SetUserInfo(info);
	}
	/// <summary>
	/// Returns the MD5 of the Java-provided serial on every call. It stores that value in
	/// `CubeConst.SIGN_SERIAL_NUMBER` only when the stored value is null or empty.
	/// </summary>
	public static string getSignSerialNuber()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				string serial = jo.Call<string>("GetSignSerialNumber");
				serial = YYMD5.md5(serial);

                if (CubeConst.SIGN_SERIAL_NUMBER == null || string.Empty.Equals(CubeConst.SIGN_SERIAL_NUMBER))
                {
                    CubeConst.SIGN_SERIAL_NUMBER = serial;
                }
                

				return serial;
			}
		}

	}
	
	/// <summary>
	/// Expects "key$fromId". After storing both parts it overwrites the channel flag
	/// unconditionally, unlike the only-if-negative rule inside `GetChannelIDIndex`. It then
	/// refreshes the serial and SIM state before registering.
	/// </summary>
	void UpdateUniqueKey(string unikey){
		string[] list = unikey.Split(new char[]{'$'});

		string uniqueKey = list[0];
		string fromId = list[1];
		
		WeiboBoard.SetUniqueKey(uniqueKey);
		WeiboBoard.SetFromID(fromId);

        CubeConst.CHANNEL_ID_FLAG = GetChannelIDIndex();

		getSignSerialNuber();

        CubeConst.IS_HAS_SIM_CARD = IsHasSimCard();

		WeiboBoard.Register(onRegister);
	}
	
	/// <summary>
	/// `callbackArg` is the login id string from `OnWeiboLoginSuccessed`. The pending entry is
	/// removed in every case. Success or already-bound stores the client id and user and reports 0;
	/// any other state clears the session and reports -999, and only when a login was pending.
	/// </summary>
	public void onBind(WeiboState state, object callbackArg, long cid, UserInfo user){
		long messageID = -1;
		string str = (string)callbackArg;
		messageID = long.Parse(str);
		
		WeiboLoginInfo info = null;
		m_weiboLoginQueue.TryGetValue(messageID, out info);
		m_weiboLoginQueue.Remove(messageID);
		
		if(WeiboState.STATE_SUCCESS == state || WeiboState.STATE_ALREADY_BIND == state)
		{
			WeiboBoard.SetClientId(cid);
			WeiboBoard.SetUserInfo(user);

			if(info != null){
				info.m_weiboLoginCallback(0, info.m_weiboLoginCallbackArg);
			}
		}else{
			if(info != null){
				ResetWeiboLoginStatus();
				info.m_weiboLoginCallback(-999, info.m_weiboLoginCallbackArg);
			}
		}
	}

	/// <summary>
	/// An id of -1 together with a null token marks the stored session as logged out.
	/// </summary>
	public static void ResetWeiboLoginStatus(){
		WeiboBoard.SetAccessToken(null);
		WeiboBoard.SetWeiboId(-1);
	}
	
	/// <summary>
	/// Stores the client id only on success, and logs every outcome.
	/// </summary>
	void onRegister(WeiboState state, long cid){
		if(WeiboState.STATE_SUCCESS == state){
			WeiboBoard.SetClientId(cid);
		}
		
		ScreenLog.Log("State:" + state + ", ClientId Received:" + cid);
	}
	
	public static void WeiboPost(string content, string picture, System.Object callbackArg, PLUGIN_WEIBO_POST_CALLBACK callback){
		
		StringBuilder sb = new StringBuilder();
	    sb.Append("jar:file://");
	   	sb.Append(Application.dataPath);
	   	sb.Append("!/assets/weibo.jpg");

		Instance._weiboPost(content, sb.ToString(), callbackArg, callback);
	}
	
	/// <summary>
	/// Unlike the login and payment paths, this queues an entry even with a null callback, so that
	/// the post can be retried. A null picture becomes empty only for the Java call; the queued
	/// entry keeps the original value.
	/// </summary>
	void _weiboPost(string content, string picture, System.Object callbackArg, PLUGIN_WEIBO_POST_CALLBACK callback){
		long uuid = Util.currentTimeMillis();

		WeiboPostInfo info = new WeiboPostInfo();
		info.m_weiboPostCallback = callback;
		info.m_weiboPostCallbackArg = callbackArg;
		info.m_content = content;
		info.m_picture = picture;
		
		m_weiboPostQueue.Add(uuid, info);
		
		if(picture == null){
			picture = string.Empty;
		}
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("WBPost", uuid, content, picture);
			}
		}
	}
	
	public static bool SDCardIsReady()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				int status = jo.Call<int>("SdCardIsReady");

				if(1 == status){
					return true;
				}else{
					return false;
				}
			}
		}
	}

	public static bool WriteSDCardFile(string fileName, string fileContent)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				string name1 = jo.Call<string>("getANDROID_ID", Application.persistentDataPath + string.Empty);
				fileName = fileName + name1;
				fileName = JalriTo.Utils.YYMD5.md5(fileName);
				int status = jo.Call<int>("WriteSDCardFile", fileName, fileContent, Application.persistentDataPath + string.Empty);
				
				if(1 == status){
					return true;
				}else{
					return false;
				}
			}
		}
	}
	
	public static string ReadSDCardFile(string fileName)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				 string name2 = jo.Call<string>("getANDROID_ID", Application.persistentDataPath + string.Empty);
				 fileName = fileName + name2;
				 fileName = JalriTo.Utils.YYMD5.md5(fileName);
				string fileContent = jo.Call<string>("ReadSDCardFile", fileName, Application.persistentDataPath + string.Empty);
				
				return fileContent;
			}
		}
	}

	public static int ReadSDCardIntValue(string fileName, int defaultValue)
	{
		string fileContent = ReadSDCardFile(fileName);
		if (!string.IsNullOrEmpty(fileContent)) {
			return System.Convert.ToInt32(fileContent);
		}
		return defaultValue;
	}
	
	public static long ReadSDCardLongValue(string fileName, long defaultValue)
	{
		string fileContent = ReadSDCardFile(fileName);
		if (!string.IsNullOrEmpty(fileContent)) {
			return System.Convert.ToInt64(fileContent);
		}
		return defaultValue;
	}
	
	public static void WeiboPostRetry(){
		Instance._weiboPostRetry();
	}
	
	/// <summary>
	/// Resends every queued post with its original id and content. Entries stay queued until
	/// `OnWeiboPost` removes them.
	/// </summary>
	void _weiboPostRetry(){
		IEnumerator<long> iter = m_weiboPostQueue.Keys.GetEnumerator();
		while(iter.MoveNext())
		{
			long it = iter.Current;

			WeiboPostInfo info = null;
			m_weiboPostQueue.TryGetValue(it, out info);
			if(null == info){
				continue;
			}

			ScreenLog.Log("WeiboPost retry:" + it);

			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	        {
	            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
	                jo.Call("WBPost", it, info.m_content, info.m_picture);
	            }
	        }
		}
	}
	
	public static void RequestWeiboUserInfo() {
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
                jo.Call("WBUserInfo");
            }
        }
	}
	
	/// <summary>
	/// Expects "uuid,status". Status -2 clears the token, resets the Java session and starts a
	/// callback-less login if none is running. It returns without touching the queue, so the post
	/// is resent after that login succeeds.
	/// </summary>
	public void OnWeiboPost(string result)
	{
		GameObject tempObj = (GameObject)Resources.Load("public/LineErorr");
		string[] split = result.Split(",".ToCharArray());	
		long uuid = long.Parse(split[0]);
		int status = int.Parse(split[1]);

		if(-2 == status){		
			WeiboBoard.SetAccessToken(null);
			
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	        {
	            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
	                jo.Call("WBRestoreSession", null, null);
	            }
	        }
			
			if(!isInLoginProgress){
				WeiBoLogin(null, null);
			}

			return;
		}
		
		WeiboPostInfo info = null;
		m_weiboPostQueue.TryGetValue(uuid, out info);
		if(null == info){
			return;
		}

		// The callback runs before `Remove`, so an exception thrown by the callback leaves the
		// post queued for the next retry.
		info.m_weiboPostCallback(status, info.m_weiboPostCallbackArg);		
		
		m_weiboPostQueue.Remove(uuid);
	}
	
	/// <summary>
	/// Acts only in the `MainMenu` scene, and not while the SD card check is running or when no
	/// `LevelManager` exists. A pending forced update is handled once and then cleared.
	/// </summary>
	public void OnBackward(){
		if(Application.loadedLevelName.Equals("MainMenu")){
            if (true == CubeConst.IS_CHECK_SD_CARD)
            {
                return;
            }

			
			GameObject obj = GameObject.Find("LevelManager");
			if (obj == null)
			{
				return;
			}			
			
            if (CubeConst.UPDATE_GAME_FORCE_FLAG) {
                CubeConst.UPDATE_GAME_FORCE_FLAG = false;
				obj.SendMessage("QuitGameByDontUpdateVersion", null, SendMessageOptions.DontRequireReceiver);
				return;
			}
			
			int flag = CubeConst.BACKWARD_FLAG;
			string str = null;
			
			// Checks in priority order. The pay panel, telecom and main-UI cases do not clear
			// their flags, while the dialog, challenge and level cases clear their own bit.
			// Example: with the dialog and small-level bits set, the first press sends
			// `CloseDialog` and the second sends `GoBackBtn`.
			if(CubeConst.BACKWARD_PAYPANEL_FLAG){
				str = "ClosePayDialog";
			}
            else if ((flag & CubeConst.BACKWARD_DialogShowed) > 0)
            {
				str = "CloseDialog";
				CubeConst.BACKWARD_FLAG = flag & (~CubeConst.BACKWARD_DialogShowed);
			}
			else if((flag & CubeConst.BACKWARD_ChallengeFriend) > 0){
				str = "ResponseChallengeFBackAnima";
				CubeConst.BACKWARD_FLAG = flag & (~CubeConst.BACKWARD_ChallengeFriend);
			}
			else if((flag & CubeConst.BACKWARD_SelectSmallLevel) > 0){
				str = "GoBackBtn";
				CubeConst.BACKWARD_FLAG = flag & (~CubeConst.BACKWARD_SelectSmallLevel);
			}
			else if((flag & CubeConst.BACKWARD_SelectBigLevel) > 0){
				str = "GoBackBtn";
				CubeConst.BACKWARD_FLAG = flag & (~CubeConst.BACKWARD_SelectBigLevel);
			}
            else if ((flag & CubeConst.BACKWARD_TELECOM_UI_SHOW) > 0)
            {
                str = "ResponseOnClickTelecomback";
            }
			else if((flag & CubeConst.BACKWARD_MainUI) > 0){
				str = "ShowQuitGameDialog";
			}
			
            if (str != null)
            {
                // `DontRequireReceiver` means no error is raised when `LevelManager` has no method
                // with that name.
                obj.SendMessage(str, null, SendMessageOptions.DontRequireReceiver);
            }
		}
	}
}
