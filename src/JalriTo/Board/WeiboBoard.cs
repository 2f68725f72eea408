/*
 * Keeps one persistent Unity object that stores settings as files under persistentDataPath,
 * restores the saved login and profile from them on Awake, and talks to the leaderboard server
 * through coroutines. Each static entry point forwards to the private m_instance. Some return a
 * default or do nothing when there is no instance; others use m_instance directly and need Awake
 * to have run first. Server calls post a WWWForm, wait for the reply, decode a binary Net.Stream
 * reply in a fixed field order, and report through a callback. Score pages and friend lists are
 * cached in memory per score group, and downloaded pictures are cached on disk. Update polls a
 * touch keyboard so that a bound callback receives the typed text once input ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using JalriTo.Board;
using JalriTo.Net;

namespace JalriTo.Board
{
	/// <summary>
	/// Static members hold no state of their own; everything lives on the single instance, so every
	/// static call acts on the object kept alive by DontDestroyOnLoad.
	/// </summary>
	public class WeiboBoard : MonoBehaviour {
	
		// 游戏ID
		public const int APPID = 3;
		
		// 用户的用户ID
		private long m_weiboId = -1;
		
		// 用户的授权Token
		private string m_accessToken = string.Empty;
		
		// 由后台生成的全局唯一标识, 如果获取到则为正值, 否则为-1
		private long m_cid = -1;
		
		// 设备唯一标识
		private string m_unikey = string.Empty;
		
		// 请求来源的标识
		private string m_fromid = "0";
		
		// 请求一页的数量
		private int m_pageSize = 5;
		
		// 设备型号
		private string m_deviceModel = string.Empty;
		
		// 屏幕信息
		private string m_screenInfo = string.Empty;
		
		// 记录下用户的信息
		private Database.UserInfo m_user = null;
		
		// 记录下FRIEND_ONLY各档次分页的数量
		private Dictionary<int, int> m_pageCountFriends = null;
		
		// 记录下ALL_USER各档次分页的数量
		private Dictionary<int, int> m_pageCountAll = null;
		
		// 记录下ALL_USER的各档次分页中的榜单数据
		private Dictionary<int, Dictionary<int, List<Database.RecordInfo> > > m_scoreCacheAll = null;
		
		// 记录下FRIEND_ONLY的各档次分页中的榜单数据
		private Dictionary<int, Dictionary<int, List<Database.RecordInfo> > > m_scoreCacheFriends = null;
		
		// 缓存下朋友列表
		Dictionary<int, List<Database.UserInfo> > m_friendsCache;
		
		/**
		 * 等待输入的Flag
		 */
		private bool m_isWaitingInput = false;
		
		/// <summary>
		/// The callback receives the callbackArg passed to BindTypeToText and the keyboard's final
		/// text.
		/// </summary>
		public delegate void BIND_TYPE_CALLBACK(object callbackArg, string text);
		
		/// <summary>
		/// Set by _bindTypeToText and cleared either by _unbindType or by Update after it has been
		/// invoked.
		/// </summary>
		private BIND_TYPE_CALLBACK m_bindTypeCallback = null;
		
		/**
		 * 调用回调时的入参
		 */
		private object m_bindTypeCallbackArg = null;
		
		/// <summary>
		/// Update checks this handle's active flag every frame to detect when input has ended.
		/// </summary>
		private TouchScreenKeyboard keyboard = null;
		
		// 单例
		private static WeiboBoard m_instance = null;
		
		/// <summary>
		/// The first instance becomes the singleton and restores state from settings files; any
		/// later copy is destroyed, so only one set of caches and bindings exists.
		/// </summary>
		void Awake() {
			// 建立单例, 只要微博OBJECT存在就存在
			if(m_instance == null) {
				m_instance = this;
				DontDestroyOnLoad(gameObject);
				m_scoreCacheAll = new Dictionary<int, Dictionary<int, List<Database.RecordInfo>>>();
				m_scoreCacheFriends = new Dictionary<int, Dictionary<int, List<Database.RecordInfo>>>();
				m_pageCountAll = new Dictionary<int, int>();
				m_pageCountFriends = new Dictionary<int, int>();
				m_friendsCache = new Dictionary<int, List<Database.UserInfo>>();
				// A missing key comes back from _getSettings as an empty string, so with no saved
				// token the field becomes "" rather than null.
				m_accessToken = _getSettings("accessToken");
				string cid = _getSettings("cid");
				if(cid.Length > 0) {
					// Only an empty value is skipped; long.Parse throws on any other non-numeric
					// stored text.
					m_cid = long.Parse(cid);
				}
				string weiboId = _getSettings("weiboid");
				if(weiboId.Length > 0) {
					m_weiboId = long.Parse(weiboId);
					// The profile is rebuilt only when both weiboid and weiboname are stored;
					// otherwise m_user stays null.
					string weiboName = _getSettings("weiboname");
					if(weiboName.Length > 0) {
						m_user = new Database.UserInfo();
						m_user.name = weiboName;
						m_user.picture = _getSettings("weibopic");
						string scores = _getSettings("weiboscores");
						// SetUserInfo writes five comma-separated ints, for example
						// "1200,3,0,7,1", which gives highscore 1200, i_extra_0 3, i_extra_1 0,
						// i_extra_2 7, i_extra_3 1; a value with fewer than five parts makes the
						// indexing throw.
						string[] strScores = scores.Split(",".ToCharArray());
						m_user.highscore = int.Parse(strScores[0]);
						m_user.i_extra_0 = int.Parse(strScores[1]);
						m_user.i_extra_1 = int.Parse(strScores[2]);
						m_user.i_extra_2 = int.Parse(strScores[3]);
						m_user.i_extra_3 = int.Parse(strScores[4]);
						m_user.weiboid = m_weiboId;
					}
				}
			}
			else {
				// Destroying the copy leaves the existing instance as the only one across scene
				// loads.
				DestroyObject(gameObject);
			}
		}
		
		void Start () {
		
		}
		
		/**
		 * 解除数据绑定
		 * 
		 * 在结束中的所有输入
		 */
		public static void UnbindType() {
			// With no instance there is no binding to clear.
			if(m_instance == null) {
				return;
			}
			
			m_instance._unbindType();
		}
		
		/**
		 * 解除数据绑定
		 */
		private void _unbindType() {
			// Clearing the flag first stops Update from firing the callback; setting active to
			// false closes the keyboard on screen.
			m_isWaitingInput = false;
			m_bindTypeCallback = null;
			m_bindTypeCallbackArg = null;
			if(keyboard != null) {
				keyboard.active = false;
			}
			keyboard = null;
		}
		
		/**
		 * 将键盘连接到文本
		 * 
		 * @param text 文本框
		 * @param callbackArg 回调传入时的参数
		 * @param callback 结束回调, 无返回值, 带一个参数, 参数类型为 string
		 */
		public static void BindTypeToText(string text, object callbackArg, BIND_TYPE_CALLBACK callback) {
			if(m_instance == null) {
				return;
			}
			
			m_instance._bindTypeToText(text, callbackArg, callback);
		}
		
		private void _bindTypeToText(string text, object callbackArg, BIND_TYPE_CALLBACK callback) {
			// While a binding is pending, a new request is ignored rather than queued; call
			// UnbindType first to replace it.
			if(m_isWaitingInput) {
				return;
			}
			
			m_isWaitingInput = true;
			m_bindTypeCallback = callback;
			m_bindTypeCallbackArg = callbackArg;
			// The arguments after the text select the default keyboard type with autocorrection,
			// multiline and secure entry all off.
			keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default, false, false, false);
		}
		
		/// <summary>
		/// When the keyboard stops being active, its text is reported exactly once.
		/// </summary>
		void Update() {
			if(m_isWaitingInput) {
				if(keyboard != null) {
					if(!keyboard.active) {
						// The flag is cleared before the callback runs so that the guard in
						// _bindTypeToText lets the callback open a new keyboard.
						m_isWaitingInput = false;
						if(m_bindTypeCallback != null) {
							m_bindTypeCallback(m_bindTypeCallbackArg, keyboard.text);
							
							// State is cleared after the callback unless the callback itself
							// started a new binding, which is kept.
							if(!m_isWaitingInput) {
								keyboard = null;
								m_bindTypeCallback = null;
								m_bindTypeCallbackArg = null;
							}
						}
					}
				}
			}
		}
		
		/**
		 * 获取配置项
		 * 
		 * @param key 配置项的键
		 * @return 成功则返回配置项的值
		 */
		public static string GetSettings(string key) {
			// Returns null only when there is no instance; a missing key gives an empty string.
			if(m_instance == null) {
				return null;
			}
			
			string v = m_instance._getSettings(key);
			return v;
		}
		
		/**
		 * 获取配置项, 使用int
		 * 
		 * @param key 配置项的键
		 * @param defaultValue 默认的返回值
		 * @return 当配置不存在的时候返回默认值
		 */
		public static int GetSettingsInt(string key, int defaultValue) {
			string str = GetSettings(key);
			// GetSettings returns null when there is no instance, and a missing key comes back as
			// an empty string; both give defaultValue.
			if(string.IsNullOrEmpty(str)) {
				return defaultValue;
			}
			else {
				// If the text is not numeric, int.TryParse sets value to 0, so the result is 0
				// rather than defaultValue.
				int value = defaultValue;
				int.TryParse(str, out value);
				return value;
			}
		}
		
		/**
		 * 获取配置项, 使用long
		 * 
		 * @param key 配置项的键
		 * @param defaultValue 默认的返回值
		 * @return 当配置不存在的时候返回默认值
		 */
		public static long GetSettingsInt(string key, long defaultValue) {
			string str = GetSettings(key);
			// Same rule as the int overload: a missing key yields defaultValue.
			if(string.IsNullOrEmpty(str)) {
				return defaultValue;
			}
			else {
				// As in the int overload, unparsable text yields 0.
				long value = defaultValue;
				long.TryParse(str, out value);
				return value;
			}
		}
		
		/**
		 * 获取配置项 的二进制值
		 * 
		 * @param key 配置项的键
		 * @return 返回配置项
		 */
		public static byte[] GetSettingsBinary(string key) {
			// Returns an empty array rather than null, matching what _getSettings0 returns for a
			// missing key.
			if(m_instance == null) {
				return new byte[0];
			}
			
			return m_instance._getSettings0(key);
		}
		
		/**
		 * 内部使用的读取
		 */
		private string _getSettings(string key) {
			// A missing file or a failed read gives an empty array, which decodes to "".
			byte[] bytes = _getSettings0(key);
			string v = Encoding.UTF8.GetString(bytes);
			return v;
		}
		
		/**
		 * 内部使用的读取.bytes 格式
		 */
		private byte[] _getSettings0(string key) {
			// Each key maps to its own file named "settings_" plus the key run through
			// Utils.YYMD5.md5, so the key text itself does not appear in the file name.
			string path = Application.persistentDataPath + "/settings_" + Utils.YYMD5.md5(key);
			try {
				if(File.Exists(path)) {
					FileStream fs = File.OpenRead(path);
					byte[] bytes = new byte[fs.Length];
					fs.Read(bytes, 0, bytes.Length);
					fs.Close();
					fs.Dispose();
					return bytes;
				}
				else {
					return new byte[0];
				}
			}
			catch(Exception e) {
				// Errors are logged and swallowed; the caller receives the empty array returned
				// below.
				ScreenLog.Log("_getSettings[" + key + "] failed: " + path);
				ScreenLog.Log(e.ToString());
			}
			return new byte[0];
		}
		
		/**
		 * 清除配置
		 * 
		 * @param key 配置项的键
		 */
		public static void ClearSettings(string key) {
			// A null value makes _setSettings0 delete the key's file.
			SetSettings(key, null);
		}
		
		/**
		 * 保存配置
		 * 
		 * @param key 配置项的键
		 * @param v 配置项的值
		 */
		public static void SetSettings(string key, string v) {
			if(m_instance == null) {
				return;
			}
			
			m_instance._setSettings(key, v);
		}
		
		/**
		 * 保存配置, 使用二进制传入的值
		 * 
		 * @param key 配置项的键
		 * @param data 配置项的值
		 */
		public static void SetSettingsBinary(string key, byte[] data) {
			if(m_instance == null) {
				return;
			}
			
			// Only non-null data is logged; null data still reaches _setSettings0 and deletes the
			// stored file.
			if(data != null) {
				ScreenLog.Log("SetSettingsBinary [" + key + "] length=" + data.Length + "]");
				m_instance._setSettings0(key, data);
			}
			else {
				m_instance._setSettings0(key, data);
			}
		}
		
		/**
		 * 实际进行保存动作的方法
		 */
		private void _setSettings(string key, string v) {
			// Text is stored as UTF-8 bytes, matching the UTF-8 decoding in _getSettings; null
			// means delete.
			if(v != null) {
				ScreenLog.Log("_setSettings [" + key + "]");
				_setSettings0(key, Encoding.UTF8.GetBytes(v));
			}
			else {
				_setSettings0(key, null);
			}
		}
		
		/**
		 * 实际进行保存动作的方法, 使用bytes格式
		 */
		private void _setSettings0(string key, byte[] v) {
			string path = Application.persistentDataPath + "/settings_" + Utils.YYMD5.md5(key);
			try {
				// Deleting an absent key does nothing apart from the log line.
				if(v == null) {
					if(File.Exists(path)) {
						File.Delete(path);
					}
					ScreenLog.Log("_clearSettings [" + key + "]");
				}
				else {
					// File.OpenWrite does not truncate, so SetLength(0) is needed. Without it,
					// writing "9" over "12345" would leave "92345".
					FileStream fs = File.OpenWrite(path);
					fs.SetLength(0);
					fs.Write(v, 0, v.Length);
					fs.Close();
					fs.Dispose();
				}
			}
			catch(Exception e) {
				// Save failures are logged only; the in-memory value set by the caller stays as it
				// is.
				ScreenLog.Log("_setSettings [" + key + "] save failed: " + path);
				ScreenLog.Log(e.ToString());
			}
		}
		
		/**
		 * 获取客户端标识
		 * 
		 * @return 若获取到了客户端标识返回则正数, 否则返回-1
		 */
		public static long GetClientId() {
			// -1 covers both no instance and no client id stored or assigned yet.
			if(m_instance == null) {
				return -1;
			}
			
			return m_instance.m_cid;
		}
		
		/**
		 * 获取微博ID
		 * 
		 * @return 若获取到了微博ID返回则正数, 否则返回-1
		 */
		public static long GetWeiboId() {
			if(m_instance == null) {
				return -1;
			}
			
			return m_instance.m_weiboId;
		}
		
		/**
		 * 设置微博ID
		 */
		public static void SetWeiboId(long weiboId) {
			if(m_instance == null) {
				return;
			}
			
			// Memory and disk are updated together, so the next Awake restores the same id.
			m_instance.m_weiboId = weiboId;
			m_instance._setSettings("weiboid", weiboId.ToString());
		}
		
		/**
		 * 判断用户是否已经授权
		 * 
		 * @return true: 用户已经授权
		 */
		public static bool IsWeiboLogin() {
			if(m_instance == null) {
				return false;
			}
			
			// Login needs a non-empty token and a weibo id other than -1; the client id plays no
			// part. SetAccessToken(null) therefore logs the user out.
			return m_instance.m_accessToken != null && m_instance.m_accessToken.Length > 0 && m_instance.m_weiboId != -1;
		}
		
		/**
		 * 获取用户的授权token
		 * 
		 * @return 返回用户的授权token, 若用户未授权则可能返回null
		 */
		public static string GetAccessToken() {
			if(m_instance == null) {
				return null;
			}
			
			return m_instance.m_accessToken;
		}
		
		/**
		 * 设置授权Token
		 * 
		 * @param accessToken Token
		 */
		public static void SetAccessToken(string accessToken) {
			if(m_instance == null) {
				return;
			}
			
			m_instance.m_accessToken = accessToken;
			// A null token also deletes the setting file, so after a restart it is restored as "".
			m_instance._setSettings("accessToken", accessToken);
		}
		
		/**
		 * 重置积分榜的缓存, 之前通过GetScorePage查询得到的积分将被丢弃, 相当于强制刷新
		 */
		public static void ResetScoreCache() {
			if(m_instance == null) {
				return;
			}
			
			// Only the cached pages are dropped; page counts stay, but they are read only when a
			// page is found in the cache.
			m_instance.m_scoreCacheAll.Clear();
			m_instance.m_scoreCacheFriends.Clear();
		}
		
		/**
		 * 获取唯一键
		 * 
		 * @return 唯一键
		 */
		public static string GetUniqueKey() {
			// Uses m_instance directly, so an instance must exist.
			return m_instance.m_unikey;
		}
		
		/**
		 * 设置设备唯一键
		 * 
		 * @param unikey 
		 */
		public static void SetUniqueKey(string unikey) {
			if(m_instance == null) {
				return;
			}
			
			// Held in memory for _register and also written under the settings key "unikey".
			m_instance.m_unikey = unikey;
			m_instance._setSettings("unikey", unikey);
		}
		
		/**
		 * 设置源标识
		 * 
		 * @param fromID 源标识
		 */
		public static void SetFromID(string fromID) {
			if(m_instance == null) {
				return;
			}
			
			// Sent as fromid with every request, and as channelid by _getVersion.
			m_instance.m_fromid = fromID;
			m_instance._setSettings("fromid", fromID);
		}
		
		/**
		 * 设置屏幕信息
		 * 
		 * @param screeninfo 屏幕信息
		 */
		public static void SetScreenInfo(string screeninfo) {
			if(m_instance == null) {
				return;
			}
			
			// Kept in memory only; _register sends it as screeninfo.
			m_instance.m_screenInfo = screeninfo;
		}
		
		/**
		 * 设置设备类型
		 * 
		 * @param model 设备类型
		 */
		public static void SetDeviceModel(string model) {
			if(m_instance == null) {
				return;
			}
			
			// Kept in memory only; _register sends it as model.
			m_instance.m_deviceModel = model;
		}
		
		/**
		 * 设置设备全局唯一标识
		 * 
		 * @param cid
		 */
		public static void SetClientId(long cid) {
			if(m_instance == null) {
				return;
			}
			
			m_instance.m_cid = cid;
			// Stored as decimal text, which Awake parses back with long.Parse.
			m_instance._setSettings("cid", cid.ToString());
		}
		
		/**
		 * 设置用户资料
		 * 
		 * @param user 
		 */
		public static void SetUserInfo(Database.UserInfo user) {
			if(m_instance == null) {
				return;
			}
			
			// user must be non-null. A null name or picture deletes that setting, and Awake needs
			// weiboname to rebuild the profile.
			m_instance.m_user = user;
			m_instance._setSettings("weiboname", user.name);
			m_instance._setSettings("weibopic", user.picture);
			// With highscore 1200 and extras 3, 0, 7, 1 this writes "1200,3,0,7,1", the format
			// Awake splits on commas.
			m_instance._setSettings("weiboscores", user.highscore + ","
				+ user.i_extra_0 + ","
				+ user.i_extra_1 + ","
				+ user.i_extra_2 + ","
				+ user.i_extra_3);
		}
		
		/**
		 * 获取用户资料
		 * 
		 * @return 若有返回, 否则返回null
		 */
		public static Database.UserInfo GetUserInfo() {
			if(m_instance == null) {
				return null;
			}
			
			return m_instance.m_user;
		}
		
		/**
		 * 设置榜单每次分页请求的数量
		 */
		public static void SetPageSizeOfScoreList(int pageSize) {
			// Changing the size moves page boundaries, so all cached pages are dropped; passing
			// the current size keeps the cache. An instance must exist.
			if(m_instance.m_pageSize != pageSize) {
				m_instance.m_scoreCacheAll.Clear();
				m_instance.m_scoreCacheFriends.Clear();
				m_instance.m_pageSize = pageSize;
			}
		}
		
		/**
		 * 服务器的URL
		 * 
		 * @param url
		 * @param param POST请求的参数
		 * @return 返回服务器的URL, 只包括GET方法的参数
		 */
		private string _getURL(string url, Dictionary<string, object> param) {
			// Only string values become query pairs, and len++ puts "&" before every pair except
			// the first, so {a:"1", b:"2"} gives "?a=1&b=2". Every caller here passes null, which
			// yields just host plus path.
			string en = string.Empty;
			int len = 0;
			if(param != null) {
				foreach(KeyValuePair<string, object> ent in param) {
					if(ent.Value is string) {
						if(len++ > 0) {
							en += "&";
						}
						en += ent.Key;
						en += "=";
						en += WWW.EscapeURL((string)ent.Value);
					}
				}
				if(en.Length > 0) {
					en = ("?" + en);
				}
			}
			return JalriTo.Database.Variables.WEIBO_BOARD_HOST + url + en;
		}
		
		/**
		 * 获取POST请求的内容
		 * 
		 * @param param
		 */
		private WWWForm _getForm(Dictionary<string, object> param) {
			// String values become UTF-8 form fields and byte arrays become binary parts; values
			// of any other type are skipped. param must be non-null.
			WWWForm form = new WWWForm();
			string ppc = string.Empty;
			foreach(KeyValuePair<string, object> ent in param) {
				if(ent.Value is string) {
					form.AddField(ent.Key, (string)ent.Value, Encoding.UTF8);
					ppc += ("&" + ent.Key + "=" + WWW.EscapeURL((string)ent.Value));
				}
				else if(ent.Value is byte[]) {
					form.AddBinaryData(ent.Key, (byte[])ent.Value);
					ppc += ("&" + ent.Key + "=(binary:" + ((byte[])ent.Value).Length + "bytes)");
				}
			}
			
			return form;
		}
		
		/**
		 * 获取排行榜
		 * 
		 * @param type 榜单类型
		 * @param scoreGroup 积分所在档次
		 * @param page 分页
		 * @param refresh flase: 有缓存则数据只从缓存中读取; true:忽略缓存
		 * @param onReceiveScorePage 到接受到分页回调通知
		 */
		public static void GetScorePage(BoardType type, int scoreGroup, int page, bool refresh, WEIBO_GETSCOREPAGE_CALLBACK onReceiveScorePage) {
			// A cache hit calls the callback synchronously before returning; on a miss the
			// callback runs later from the coroutine.
			if(!refresh) {
				switch(type) {
					case BoardType.ALL_USER: {
						Dictionary<int, List<Database.RecordInfo>> records;
						m_instance.m_scoreCacheAll.TryGetValue(scoreGroup, out records);
						if(records != null) {
							List<Database.RecordInfo> r0;
							records.TryGetValue(page, out r0);
							if(r0 != null) {
								onReceiveScorePage(WeiboState.STATE_SUCCESS,
														type,
														scoreGroup,
														m_instance.m_pageSize,
														page,
														m_instance.m_pageCountAll[scoreGroup],
														r0);
								return;
							}
						}
						break;
					}
					
					case BoardType.FRIEND_ONLY: {
						Dictionary<int, List<Database.RecordInfo>> records;
						m_instance.m_scoreCacheFriends.TryGetValue(scoreGroup, out records);
						if(records != null) {
							List<Database.RecordInfo> r0;
							records.TryGetValue(page, out r0);
							if(r0 != null) {
								onReceiveScorePage(WeiboState.STATE_SUCCESS,
														type,
														scoreGroup,
														m_instance.m_pageSize,
														page,
														m_instance.m_pageCountFriends[scoreGroup],
														r0);
								return;
							}
						}
						break;
					}
				}
			}
			else {
				// A refresh drops the cached pages of every score group and both board types, not
				// just the requested one.
				m_instance.m_scoreCacheAll.Clear();
				m_instance.m_scoreCacheFriends.Clear();
			}
			
			// Both a cache miss and an explicit refresh end here, and the request is sent with
			// refresh true in either case.
			m_instance.StartCoroutine(m_instance._getScorePage(
												type,
												scoreGroup,
												page,
												true,
												onReceiveScorePage));
		}
		
		/**
		 * 真正实现读取排行榜过程的方法
		 * 
		 * @param type
		 * @param scoreGroup
		 * @param page
		 * @param refresh
		 * @param callback
		 */
		private IEnumerator _getScorePage(BoardType type,
												int scoreGroup,
												int page,
												bool refresh,
												WEIBO_GETSCOREPAGE_CALLBACK callback) {
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("weiboid", m_weiboId.ToString());
			param.Add("appid", APPID.ToString());
			param.Add("cid", m_cid.ToString());
			param.Add("atoken", m_accessToken.ToString());
			param.Add("boardtype", ((int)type).ToString());
			param.Add("sgroup", scoreGroup.ToString());
			param.Add("page", page.ToString());
			param.Add("pagesize", m_pageSize.ToString());
			param.Add("refresh", refresh ? "1" : "0");
			param.Add("fromid", m_fromid.ToString());
			param.Add("sigstr", CubeConst.SIGN_SERIAL_NUMBER);
			// All parameters travel in the POST form; the URL carries no query string.
			WWW www = new WWW(_getURL("/scorelist.do", null), _getForm(param));
			yield return www;
			if(www.error != null) {
				ScreenLog.Log(www.error);
				if(callback != null) {
					// Transport errors report -1 for page size, page and page count, and a null
					// list.
					callback(WeiboState.STATE_UNKNOWN_ERROR, type, scoreGroup, -1, -1, -1, null);
				}
			}
			else if(callback != null) {
				// On success the reply holds state, pageSize, page, pageCount and count as ints,
				// then for each entry a long id, a string name and five ints, read in exactly this
				// order.
				Net.Stream s = new Net.Stream();
				s.writeBytes(www.bytes);
				int state = s.readInt();
				WeiboState wbstate = (WeiboState)state;
				if(wbstate == WeiboState.STATE_SUCCESS) {
					int _pageSize = s.readInt();
					int _page = s.readInt();
					int _pageCount = s.readInt();

					List<Database.RecordInfo> records = new List<Database.RecordInfo>();
					int count = s.readInt();
					for(int i = 0; i < count; ++i) {
						Database.UserInfo user = new Database.UserInfo();
						user.weiboid = s.readLong();
						user.name = s.readString();
						// The group comes from the request, not from the reply.
						user.scoreGroup = scoreGroup;
						user.highscore = s.readInt();
						user.i_extra_0 = s.readInt();
						user.i_extra_1 = s.readInt();
						user.i_extra_2 = s.readInt();
						user.i_extra_3 = s.readInt();

						Database.RecordInfo record = new Database.RecordInfo();
						record.info = user;
						record.id = user.weiboid;
						record.page = _page;
						record.pageSize = _pageSize;
						// Pages count from 1. With page 3 and pageSize 5, entry i=0 gets rank 11
						// and i=4 gets rank 15.
						record.ranking = (_page - 1) * _pageSize + i + 1;
						records.Add(record);
					}
					
					// The callback runs before caching, so if it throws, the coroutine stops and
					// this page is not cached.
					callback(wbstate, type, scoreGroup, _pageSize, _page, _pageCount, records);
					switch(type) {
						case BoardType.ALL_USER: {
							Dictionary<int, List<Database.RecordInfo> > _records;
							m_scoreCacheAll.TryGetValue(scoreGroup, out _records);
							// The per-group page table is created on first use.
							if(_records == null) {
								_records = new Dictionary<int, List<Database.RecordInfo>>();
								m_scoreCacheAll.Add(scoreGroup, _records);
							}
							
							List<Database.RecordInfo> r0;
							_records.TryGetValue(_page, out r0);
							// Dictionary.Add throws on a duplicate key, so an old entry is removed
							// first. The page is cached under the page number the server returned.
							if(r0 != null) {
								_records.Remove(_page);
							}
							_records.Add(_page, records);
							
							// The page count is replaced the same way, so the latest reply wins.
							if(m_pageCountAll.ContainsKey(scoreGroup)) {
								m_pageCountAll.Remove(scoreGroup);
							}
							m_pageCountAll.Add(scoreGroup, _pageCount);
							break;
						}
						
						case BoardType.FRIEND_ONLY: {
							Dictionary<int, List<Database.RecordInfo> > _records;
							m_scoreCacheFriends.TryGetValue(scoreGroup, out _records);
							if(_records == null) {
								_records = new Dictionary<int, List<Database.RecordInfo>>();
								m_scoreCacheFriends.Add(scoreGroup, _records);
							}
							
							List<Database.RecordInfo> r0;
							_records.TryGetValue(_page, out r0);
							if(r0 != null) {
								_records.Remove(_page);
							}
							_records.Add(_page, records);
							
							if(m_pageCountFriends.ContainsKey(scoreGroup)) {
								m_pageCountFriends.Remove(scoreGroup);
							}
							m_pageCountFriends.Add(scoreGroup, _pageCount);
							break;
						}
					}
				}
				else {
					callback(wbstate, type, scoreGroup, -1, -1, -1, null);
				}
			}
		}
		
		/**
		 * 获取朋友列表
		 * 
		 * @param scoreGroup
		 * @param refresh
		 * @param onReceiveFriends
		 */
		public static void GetFriends(int scoreGroup, bool refresh, WEIBO_GETFRIENDS_CALLBACK onReceiveFriends) {
			// A hit returns the same List object that was handed to earlier callbacks,
			// synchronously.
			if(!refresh && m_instance.m_friendsCache.ContainsKey(scoreGroup)) {
				onReceiveFriends(WeiboState.STATE_SUCCESS, scoreGroup, m_instance.m_friendsCache[scoreGroup]);
			}
			else {
				// On a miss or a refresh, only this group's entry is replaced, and only when the
				// server reports success.
				m_instance.StartCoroutine(m_instance._getFriends(scoreGroup, refresh, onReceiveFriends));
			}
		}
		
		/// <summary>
		/// Unlike score entries, each friend record also carries a picture string between the name
		/// and the scores.
		/// </summary>
		private IEnumerator _getFriends(int scoreGroup, bool refresh, WEIBO_GETFRIENDS_CALLBACK callback) {
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("weiboid", m_weiboId.ToString());
			param.Add("appid", APPID.ToString());
			param.Add("cid", m_cid.ToString());
			param.Add("atoken", m_accessToken.ToString());
			param.Add("sgroup", scoreGroup.ToString());
			param.Add("refresh", refresh ? "1" : "0");
			param.Add("fromid", m_fromid.ToString());
			param.Add("sigstr", CubeConst.SIGN_SERIAL_NUMBER);
			WWW www = new WWW(_getURL("/friendlist.do", null), _getForm(param));
			yield return www;
			if(www.error != null) {
				ScreenLog.Log(www.error);
				if(callback != null) {
					callback(WeiboState.STATE_UNKNOWN_ERROR, scoreGroup, null);
				}
			}
			else if(callback != null) {
				Net.Stream s = new Net.Stream();
				s.writeBytes(www.bytes);
				int state = s.readInt();
				WeiboState wbstate = (WeiboState)state;
				if(wbstate == WeiboState.STATE_SUCCESS) {
					List<Database.UserInfo> users = new List<Database.UserInfo>();
					int count = s.readInt();
					for(int i = 0; i < count; ++i) {
						Database.UserInfo user = new Database.UserInfo();
						user.weiboid = s.readLong();
						user.name = s.readString();
						user.picture = s.readString();
						user.scoreGroup = scoreGroup;
						user.highscore = s.readInt();
						user.i_extra_0 = s.readInt();
						user.i_extra_1 = s.readInt();
						user.i_extra_2 = s.readInt();
						user.i_extra_3 = s.readInt();
						users.Add(user);
					}
					
					// The cache entry is replaced after the callback, and only on success.
					callback(wbstate, scoreGroup, users);
					
					if(m_friendsCache.ContainsKey(scoreGroup)) {
						m_friendsCache.Remove(scoreGroup);
					}
					m_friendsCache.Add(scoreGroup, users);
				}
				else {
					callback(wbstate, scoreGroup, null);
				}
			}
		}
		
		/**
		 * 绑定微博
		 * 
		 * @param onBind
		 * @param callbackArg
		 */
		public static void Bind(WEIBO_BIND_CALLBACK onBind, object callbackArg) {
			// Uses m_instance directly, so Awake must have run.
			m_instance.StartCoroutine(m_instance._bind(onBind, callbackArg));
		}
		
		/**
		 * 实际实现绑定微博过程的方法
		 * @param callbackArg
		 * @param callback
		 */
		private IEnumerator _bind(WEIBO_BIND_CALLBACK callback, object callbackArg) {
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("weiboid", m_weiboId.ToString());
			param.Add("appid", APPID.ToString());
			param.Add("cid", m_cid.ToString());
			param.Add("atoken", m_accessToken.ToString());
			param.Add("fromid", m_fromid.ToString());
			param.Add("sigstr", CubeConst.SIGN_SERIAL_NUMBER);
			WWW www = new WWW(_getURL("/recorduser.do", null), _getForm(param));
			yield return www;
			if(www.error != null) {
				ScreenLog.Log(www.error);
				if(callback != null) {
					// Transport failure reports cid -1 and no user.
					callback(WeiboState.STATE_UNKNOWN_ERROR, callbackArg, -1, null);
				}
			}
			else if(callback != null) {
				Net.Stream s = new Net.Stream();
				s.writeBytes(www.bytes);
				int state = s.readInt();
				WeiboState wbstate = (WeiboState)state;
				// Both success and already-bound replies carry a cid and a profile. This method
				// stores neither; a caller keeps them with SetClientId and SetUserInfo.
				if(wbstate == WeiboState.STATE_SUCCESS || wbstate == WeiboState.STATE_ALREADY_BIND) {
					long cid = s.readLong();
					Database.UserInfo user = new Database.UserInfo();
					user.weiboid = s.readLong();
					user.name = s.readString();
					user.picture = s.readString();
					user.highscore = s.readInt();
					user.i_extra_0 = s.readInt();
					user.i_extra_1 = s.readInt();
					user.i_extra_2 = s.readInt();
					user.i_extra_3 = s.readInt();

					callback(wbstate, callbackArg, cid, user);
				}
				else {
					callback(wbstate, callbackArg, -1, null);
				}
			}
		}
		
		/**
		 * 更新积分榜
		 * 
		 * @param callbackArg
		 * @param scoreGroup
		 * @param highscore
		 * @param ie0
		 * @param ie1
		 * @param ie2
		 * @param ie3
		 * @param onUpdateScore
		 */
		public static void UpdateScore(object callbackArg,
										int scoreGroup,
										int highscore,
										int ie0,
										int ie1,
										int ie2,
										int ie3,
										WEIBO_UPDATESCORE_CALLBACK onUpdateScore) {
			// Uses m_instance directly; the request goes out on the next coroutine step.
			m_instance.StartCoroutine(m_instance._updateScore(callbackArg,
															scoreGroup,
															highscore,
															ie0,
															ie1,
															ie2,
															ie3,
															onUpdateScore));
		}
		
		private IEnumerator _updateScore(object callbackArg,
											int scoreGroup,
											int highscore,
											int ie0,
											int ie1,
											int ie2,
											int ie3,
											WEIBO_UPDATESCORE_CALLBACK callback) {
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("weiboid", m_weiboId.ToString());
			param.Add("appid", APPID.ToString());
			param.Add("cid", m_cid.ToString());
			param.Add("atoken", m_accessToken.ToString());
			param.Add("sgroup", scoreGroup.ToString());
			param.Add("highscore", highscore.ToString());
			param.Add("ie0", ie0.ToString());
			param.Add("ie1", ie1.ToString());
			param.Add("ie2", ie2.ToString());
			param.Add("ie3", ie3.ToString());
			param.Add("fromid", m_fromid.ToString());
			param.Add("sigstr", CubeConst.SIGN_SERIAL_NUMBER);
			WWW www = new WWW(_getURL("/updatescore.do", null), _getForm(param));
			yield return www;
			if(www.error != null) {
				ScreenLog.Log(www.error);
				if(callback != null) {
					callback(WeiboState.STATE_UNKNOWN_ERROR, scoreGroup, callbackArg);
				}
			}
			else if(callback != null) {
				Net.Stream s = new Net.Stream();
				s.writeBytes(www.bytes);
				int state = s.readInt();
				WeiboState wbstate = (WeiboState)state;
				// The callback receives only the state. No local cache changes, so cached pages
				// keep showing old scores until a refresh or ResetScoreCache.
				callback(wbstate, scoreGroup, callbackArg);
			}
		}
		
		/**
		 * 获取当前积分已经战胜的人数百分比
		 * 
		 * @param callbackArg
		 * @param scoreGroup
		 * @param highscore
		 * @param onGetOutride
		 */
		public static void GetOutride(object callbackArg,
											int scoreGroup,
											int highscore,
											WEIBO_GETOUTRIDE_CALLBACK onGetOutride) {
			// Uses m_instance directly, so an instance must exist.
			m_instance.StartCoroutine(m_instance._getOutride(callbackArg,
						scoreGroup,
						highscore,
						onGetOutride));
		}
		
		private IEnumerator _getOutride(object callbackArg,
											int scoreGroup,
											int highscore,
											WEIBO_GETOUTRIDE_CALLBACK callback) {
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("weiboid", m_weiboId.ToString());
			param.Add("appid", APPID.ToString());
			param.Add("cid", m_cid.ToString());
			param.Add("atoken", m_accessToken.ToString());
			param.Add("sgroup", scoreGroup.ToString());
			param.Add("highscore", highscore.ToString());
			param.Add("fromid", m_fromid.ToString());
			param.Add("sigstr", CubeConst.SIGN_SERIAL_NUMBER);
			WWW www = new WWW(_getURL("/outride.do", null), _getForm(param));
			yield return www;
			if(www.error != null) {
				ScreenLog.Log(www.error);
				if(callback != null) {
					// Transport failure reports a percent of 0.
					callback(WeiboState.STATE_UNKNOWN_ERROR, scoreGroup, 0, callbackArg);
				}
			}
			else if(callback != null) {
				Net.Stream s = new Net.Stream();
				s.writeBytes(www.bytes);
				int state = s.readInt();
				// A state of 0 is followed by two ints, a group and the percent. The callback
				// receives the requested scoreGroup, and any nonzero state becomes
				// STATE_UNKNOWN_ERROR with 0.
				if(state == 0) {
					int sgroup = s.readInt();
					int percent = s.readInt();
					WeiboState wbstate = (WeiboState)state;
					callback(wbstate, scoreGroup, percent, callbackArg);
				}
				else {
					callback(WeiboState.STATE_UNKNOWN_ERROR, scoreGroup, 0, callbackArg);
				}
			}
		}
		
		/**
		 * 分享图片
		 * 
		 * @param message
		 * @param snapshot
		 * @param callbackArg
		 * @param onShare
		 */
		public static void Share(string message, byte[] snapshot, object callbackArg, WEIBO_SHARE_CALLBACK onShare) {
			// The snapshot is written under a fixed name first, because _share looks the file up
			// under that same name.
			m_instance._cachePicture("SCREEN_SNAPSHOT", snapshot);
			m_instance._share(message, callbackArg, onShare);
		}
		
		private void _share(string message, object callbackArg, WEIBO_SHARE_CALLBACK callback) {
			string picture = _getCachedPicture("SCREEN_SNAPSHOT");
			// When the file cannot be found, the method returns without calling the callback.
			if(picture == null) {
				ScreenLog.Log("Screen snapshot not cached!");
				Debug.LogError("Screen snapshot not cached!");
				return;
			}
			
			// The plugin receives a file path, and the callback and its argument are packed into
			// an object array that comes back to _onWeiboPosted.
			PluginInterface.WeiboPost(message, picture, new object[]{callback, callbackArg}, _onWeiboPosted);
		}
		
		private void _onWeiboPosted(int status, object arg) {
			// Index 0 holds the callback and index 1 its argument, in the order _share packed
			// them.
			object[] args = (object[])arg;
			WEIBO_SHARE_CALLBACK callback = (WEIBO_SHARE_CALLBACK)args[0];
			// Only status 0 counts as success; every other status is logged and reported as
			// STATE_UNKNOWN_ERROR.
			if(status == 0) {
				if(callback != null) {
					callback(WeiboState.STATE_SUCCESS, args[1]);
				}
			}
			else {
				ScreenLog.Log("_onWeiboPosted result:" + status);
				if(callback != null) {
					callback(WeiboState.STATE_UNKNOWN_ERROR, args[1]);
				}
			}
		}
		
		private void _cachePicture(string picture, byte[] data) {
			// Pictures are keyed by hashing the name or URL, with a "pictures_" prefix that keeps
			// them apart from settings files.
			string path = Application.persistentDataPath + "/pictures_" + Utils.YYMD5.md5(picture);
			try {
				FileStream fs = File.OpenWrite(path);
				// Truncation is needed for the same reason as in _setSettings0, since OpenWrite
				// keeps any old tail.
				fs.SetLength(0);
				fs.Write(data, 0, data.Length);
				fs.Close();
				fs.Dispose();
				ScreenLog.Log("Picture cache create ok:" + path);
			}
			catch(Exception e) {
				ScreenLog.Log("Picture cache create failed:" + path);
				ScreenLog.Log(e.ToString());
			}
		}
		
		/// <summary>
		/// Opening the file serves as an existence check. It returns the full path or null, and
		/// logs a read failure on each miss, including a picture's first download.
		/// </summary>
		private static string _getCachedPicture(string picture) {
			string path = Application.persistentDataPath + "/pictures_" + Utils.YYMD5.md5(picture);
			try {
				FileStream fs = File.OpenRead(path);
				fs.Close();
				fs.Dispose();
				return path;
			}
			catch(Exception e) {
				ScreenLog.Log("Picture cache read failed:" + path);
				Debug.Log(e.StackTrace);
			}
			return null;
		}
		
		/**
		 * 获取图片
		 * 
		 * @param picture
		 * @param ignoreCache
		 * @param callbackArg
		 * @param onGetPicture
		 */
		public static void GetPicture(string picture,
												bool ignoreCache,
												object callbackArg,
												WEIBO_GETPICTURE_CALLBACK onGetPicture) {
			string cachedPicture = _getCachedPicture(picture);
			if(cachedPicture != null && !ignoreCache) {
				picture = "file://" + cachedPicture;
				ScreenLog.Log("Get Cached picture:" + cachedPicture);
			}
			else {
				ScreenLog.Log("Get Normal picture...");
			}
			
			// Uses m_instance directly, so an instance must exist.
			m_instance.StartCoroutine(m_instance._getPicture(picture,
																callbackArg,
																onGetPicture));
		}
		
		private IEnumerator _getPicture(string picture,
						object callbackArg,
						WEIBO_GETPICTURE_CALLBACK callback) {
			WWW www = new WWW(picture);
			yield return www;
			if(www.error != null) {
				ScreenLog.Log(www.error);
				if(callback != null) {
					callback(callbackArg, null);
				}
			}
			else {
				if(callback != null) {
					// The texture goes to the callback before the download is cached.
					callback(callbackArg, www.texture);
				}
				if(!www.url.StartsWith("file://")) {
					ScreenLog.Log("picture cached:" + www.url);
					_cachePicture(picture, www.bytes);
				}
			}
		}
		
		/**
		 * 注册回调
		 */
		public static void Register(WEIBO_REGISTER_CALLBACK onRegister) {
			// Uses m_instance directly, so an instance must exist.
			m_instance.StartCoroutine(m_instance._register(onRegister));
		}
		
		private IEnumerator _register(WEIBO_REGISTER_CALLBACK callback) {
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("appid", APPID.ToString());
			param.Add("cid", m_cid.ToString());
			// unikey, model and screeninfo come from their setters and are sent as empty strings
			// if not set before this call.
			param.Add("unikey", m_unikey);
			param.Add("version", JalriTo.Database.Variables.VERSION);
			param.Add("model", m_deviceModel);
			param.Add("screeninfo", m_screenInfo);
			param.Add("fromid", m_fromid.ToString());
			param.Add("sigstr", CubeConst.SIGN_SERIAL_NUMBER);
			WWW www = new WWW(_getURL("/register.do", null), _getForm(param));
			yield return www;
			if(www.error != null) {
				ScreenLog.Log(www.error);
				if(callback != null) {
					// Transport failure reports a cid of -1.
					callback(WeiboState.STATE_UNKNOWN_ERROR, -1);
				}
			}
			else if(callback != null) {
				Net.Stream s = new Net.Stream();
				s.writeBytes(www.bytes);
				int state = s.readInt();
				WeiboState wbstate = (WeiboState)state;
				// The cid is read whatever the state and kept in memory only; SetClientId is what
				// writes it to settings.
				m_cid = s.readLong();
				callback(wbstate, m_cid);
			}
		}
		
		/**
		 * 获取新版本信息
		 */
		public static void GetNewVersion(GET_VERSION onGetVersion) {
			// Returns without calling the callback when the network signal is 0 or there is no
			// instance; the signal is checked first.
			if(PluginInterface.GetNetSignal() == 0
				|| m_instance == null) {
				return;
			}
			
			m_instance.StartCoroutine(m_instance._getVersion(onGetVersion));
		}
		
		private IEnumerator _getVersion(GET_VERSION callback) {
			Dictionary<string, object> param = new Dictionary<string, object>();
			// m_fromid is sent twice, as channelid and as fromid.
			param.Add("channelid", m_fromid.ToString());
			param.Add("appid", APPID.ToString());
			param.Add("fromid", m_fromid.ToString());
			param.Add("sigstr", CubeConst.SIGN_SERIAL_NUMBER);
			WWW www = new WWW(_getURL("/getnewversion.do", null), _getForm(param));
			yield return www;
			if(www.error != null) {
				ScreenLog.Log(www.error);
				if(callback != null) {
					// Transport failure reports status -1 with empty version fields.
					callback(-1, string.Empty, 0, string.Empty);
				}
			}
			else if(callback != null) {
				Net.Stream s = new Net.Stream();
				s.writeBytes(www.bytes);
				int status = s.readInt();
				string version = string.Empty;
				int updateMode = 0;
				string downloadAds = string.Empty;
				// The version, update mode and download fields are read only when status is 0;
				// otherwise the callback receives the defaults along with the status.
				if(status == 0) {
					version = s.readString();
					updateMode = s.readInt();
					downloadAds = s.readString();
				}
				callback(status, version, updateMode, downloadAds);
			}
		}
		
		/**
		 * 记录用户的行为
		 */
		public static void RecordsUserAction(string log) {
			// A null log only flushes what is already pending, without saving anything new.
			if(log != null) {
				Tools.SaveUserAction(log);
			}
			
			if(PluginInterface.GetNetSignal() != 0) {
				// _getSettings never returns null, so an empty string means nothing is pending.
				// With no network signal, the text stays for a later call.
				string action = m_instance._getSettings("mz_action");
				if(action != null && action.Length > 0) {
					m_instance.StartCoroutine(m_instance._recordsUserAction(action));
				}
			}
		}
		
		private IEnumerator _recordsUserAction(string action) {
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("cid", m_cid.ToString());
			param.Add("action", action);
			param.Add("fromid", m_fromid.ToString());
			param.Add("sigstr", CubeConst.SIGN_SERIAL_NUMBER);
			WWW www = new WWW(_getURL("/recordsaction.do", null), _getForm(param));
			yield return www;
			if(www.error != null) {
				ScreenLog.Log(www.error);
			}
			else {
				Net.Stream s = new Net.Stream();
				s.writeBytes(www.bytes);
				int status = s.readInt();
				if(status == 0) {
					// The sent actions are cleared only after the server answers 0; actions saved
					// after them meanwhile stay. On failure they stay and are resent on the next call.
					string stored = m_instance._getSettings("mz_action");
					// If "a;b" was sent and the store now holds "a;b;c", only "c" is kept. If the
					// store still holds exactly "a;b", it does not start with "a;b;", so the
					// setting is deleted.
					m_instance._setSettings("mz_action", stored.StartsWith(action + ";") ? stored.Substring(action.Length + 1) : null);
				}
			}
		}
		
		/**
		 * 兑换商品
		 * @param redeemCode 兑换码
		 * @param callback 返回回调<stataus, type, filed>
		 */
		public static void RedeemGoodsUseCode(string redeemCode, REDEEM_GOODS_USE_CODE callback) {
			// Offline, the callback receives -2, -1, -1 synchronously, so it must be non-null on
			// this path.
			if(PluginInterface.GetNetSignal() != 0) {
				m_instance.StartCoroutine(m_instance._redeemGoods(redeemCode, callback));
			} else {
				callback(-2, -1, -1);
				return;
			}
		}
		
		private IEnumerator _redeemGoods(string redeemCode, REDEEM_GOODS_USE_CODE callback) {
			Dictionary<string, object> param = new Dictionary<string, object>();
			// gameid is sent as the literal "3", the same value as APPID.
			param.Add("gameid", "3");
			param.Add("cid", m_cid.ToString());
			param.Add("fromid", m_fromid.ToString());
			param.Add("redeemCode", redeemCode);
			param.Add("sigstr", CubeConst.SIGN_SERIAL_NUMBER);
			WWW www = new WWW(_getURL("/redeemcode.do", null), _getForm(param));
			yield return www;
			if(www.error != null) {
				if(callback != null) {
					// Transport failure reports -1 for all three values, which sets it apart from
					// the offline -2.
					callback(-1, -1, -1);
				}
				Debug.Log("redeem goods error!" + www.error);
			}
			else {
				Net.Stream s = new Net.Stream();
				s.writeBytes(www.bytes);
				// Three ints are read whatever the status and passed to the callback unchanged.
				int status = s.readInt();
				int type = s.readInt();
				int filed = s.readInt();
				if(callback != null) {
					callback(status, type, filed);
				}
			}
		}
	}
}
