// Stand-in for the game's leaderboard server: the /<name>.do requests of JalriTo/Board/WeiboBoard.cs
// (form-encoded POSTs) answered in the byte format that the game's own JalriTo.Net.Stream reads, and the
// avatar pictures it hands out. HTTP on 127.0.0.1 only; what it learns is kept in its state file (BOARD_STATE).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;
using UnityEngine;

namespace BoardServerStandIn
{
	public class BoardServer
	{
		/// <summary>The running server (the last one started), or null.</summary>
		public static BoardServer Current { get; private set; }
		/// <summary>board-data.json next to the binaries (setting BOARD_DATA overrides it in the host).</summary>
		public static string DefaultDataFile { get { return Path.Combine(AppContext.BaseDirectory, "board-data.json"); } }

		public readonly int Port;
		/// <summary>Every request as "name body" (the form as sent), for tests and the host.</summary>
		public readonly List<string> Requests = new List<string>();
		/// <summary>The action logs received by /recordsaction.do, as "cid: action".</summary>
		public readonly List<string> Actions = new List<string>();

		class Row { public int High, E0, E1, E2, E3; }

		// what it keeps: seeded from the data file, then saved to the state file after each request and read back at the next start
		class Kept
		{
			public Dictionary<string, long> clientOfKey = new Dictionary<string, long>(); // device key -> cid
			public long nextCid = 100001;
			public Dictionary<long, string> names = new Dictionary<long, string>();       // weiboid -> name (players of the data file, recorded users)
			public Dictionary<long, string> tokens = new Dictionary<long, string>();      // signed-in users: weiboid -> Weibo token
			public Dictionary<long, long> boundClient = new Dictionary<long, long>();     // weiboid -> cid it was recorded with
			public Dictionary<int, Dictionary<long, Row>> scores = new Dictionary<int, Dictionary<long, Row>>();
			public Dictionary<long, HashSet<long>> friends = new Dictionary<long, HashSet<long>>();
			public Dictionary<string, int[]> codes = new Dictionary<string, int[]>();      // code -> { type, filed }
			public HashSet<string> redeemed = new HashSet<string>();                      // "code|cid"
		}
		Kept kept = new Kept();
		static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };
		readonly string version, downloadUrl, weiboUserId, weiboUserName, stateFile;
		readonly int updateMode;

		HttpListener listener;
		Thread thread;

		/// <summary>Loads the data file and listens on http://127.0.0.1:port/ (a running server is stopped first).</summary>
		public static BoardServer Start(int port, string dataFile)
		{
			if (Current != null) Current.Stop();
			var s = new BoardServer(port, dataFile ?? DefaultDataFile);
			s.listener = new HttpListener();
			s.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			s.listener.Start();
			s.thread = new Thread(s.Loop) { IsBackground = true, Name = "BoardServer" };
			s.thread.Start();
			return Current = s;
		}

		public void Stop()
		{
			try { listener.Close(); } catch (Exception) { }
			if (thread != null && thread != Thread.CurrentThread) thread.Join(2000);
			if (Current == this) Current = null;
		}

		BoardServer(int port, string dataFile)
		{
			Port = port;
			version = Engine.Setting("BOARD_VERSION", JalriTo.Database.Variables.VERSION);
			updateMode = Engine.Setting("BOARD_VERSION_FORCE", "0") == "1" ? 2 : 1;
			downloadUrl = Engine.Setting("BOARD_DOWNLOAD_URL", "http://127.0.0.1:" + port + "/download/game.apk");
			weiboUserId = Engine.Setting("WEIBO_USER_ID", "");
			weiboUserName = Engine.Setting("WEIBO_USER_NAME", "weibo user");
			stateFile = Engine.Setting("BOARD_STATE", Path.Combine(Application.persistentDataPath, "board-state.json"));
			if (File.Exists(stateFile)) { kept = JsonSerializer.Deserialize<Kept>(File.ReadAllText(stateFile), Json); return; }
			if (!File.Exists(dataFile)) { Console.Error.WriteLine("board server: no data file " + dataFile + " (no players, friends or codes)"); return; }
			var opts = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(dataFile), opts))
			{
				JsonElement root = doc.RootElement, e;
				if (root.TryGetProperty("players", out e))
					foreach (JsonElement p in e.EnumerateArray())
					{
						long id = p.GetProperty("weiboid").GetInt64();
						kept.names[id] = p.GetProperty("name").GetString();
						JsonElement sc;
						if (p.TryGetProperty("scores", out sc))
							foreach (JsonProperty g in sc.EnumerateObject())
							{
								int[] v = g.Value.EnumerateArray().Select(x => x.GetInt32()).ToArray();
								Row r = RowOf(int.Parse(g.Name), id, true);
								r.High = v[0]; r.E0 = v.Length > 1 ? v[1] : 0;
							}
					}
				if (root.TryGetProperty("friends", out e))
					foreach (JsonProperty f in e.EnumerateObject())
						foreach (JsonElement x in f.Value.EnumerateArray())
						{   // friendship goes both ways
							FriendSet(long.Parse(f.Name)).Add(x.GetInt64());
							FriendSet(x.GetInt64()).Add(long.Parse(f.Name));
						}
				if (root.TryGetProperty("codes", out e))
					foreach (JsonProperty c in e.EnumerateObject())
					{
						int type = c.Value.GetProperty("type").GetInt32();
						// an all-game unlock is a purchase: the stand-in hands none out, whatever its data file says
						if (type == CubeConst.GOODS_TYPE_REDEEM_ALLGAME) continue;
						kept.codes[c.Name.Trim().ToLowerInvariant()] = new[] { type, c.Value.GetProperty("filed").GetInt32() };
					}
			}
		}

		void Loop()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (Exception) { return; }   // closed
				try { Serve(ctx); }
				catch (Exception ex)
				{
					Console.Error.WriteLine("board server: " + ex.Message);
					try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
				}
			}
		}

		// a 1x1 transparent PNG: the avatar of every player it knows
		static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		void Serve(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath, method = ctx.Request.HttpMethod;
			byte[] body = null;
			string type = "application/octet-stream";
			if (method == "GET" && path.StartsWith("/avatar/") && path.EndsWith(".png"))
			{
				long id;
				lock (this)
					if (long.TryParse(path.Substring(8, path.Length - 12), out id) && kept.names.ContainsKey(id)) { body = Png; type = "image/png"; }
			}
			else if (method == "POST" && path.EndsWith(".do"))
			{
				string text;
				using (var rd = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) text = rd.ReadToEnd();
				var nv = HttpUtility.ParseQueryString(text, Encoding.UTF8);
				var form = new Dictionary<string, string>();
				foreach (string k in nv.AllKeys) if (k != null) form[k] = nv[k] ?? "";
				string name = path.Substring(1, path.Length - 4);
				lock (this)
				{
					Requests.Add(name + " " + text);
					body = Answer(name, form);
					File.WriteAllText(stateFile, JsonSerializer.Serialize(kept, Json));
				}
			}
			ctx.Response.StatusCode = body == null ? 404 : 200;
			ctx.Response.ContentType = type;
			if (body != null) { ctx.Response.ContentLength64 = body.Length; ctx.Response.OutputStream.Write(body, 0, body.Length); }
			ctx.Response.Close();
		}

		/// <summary>The reply to one request, or null (404) for a name it does not serve.</summary>
		byte[] Answer(string name, Dictionary<string, string> f)
		{
			var w = new Reply();
			bool badApp = S(f, "appid") != "3";
			long uid = L(f, "weiboid"), cid = L(f, "cid");
			string token = S(f, "atoken");
			int group = (int)L(f, "sgroup"), st;
			switch (name)
			{
				case "register":   // state, cid (read whatever the state)
					{
						string key = S(f, "unikey");
						if (badApp || key == "") { w.writeInt(3); w.writeLong(-1); break; }
						if (cid <= 0 && kept.clientOfKey.ContainsKey(key)) cid = kept.clientOfKey[key];   // the same device again
						cid = Client(cid);
						kept.clientOfKey[key] = cid;
						w.writeInt(0); w.writeLong(cid);
						break;
					}
				case "recorduser":   // binds the Weibo user to the client: state, then on 0/1 cid, user, picture, group-0 scores
					{
						st = badApp ? 3 : uid <= 0 ? 2 : token == "" ? 4 : 0;
						if (st != 0) { w.writeInt(st); break; }
						long bound;
						if (cid <= 0 && kept.boundClient.TryGetValue(uid, out bound)) cid = bound;
						cid = Client(cid);
						st = kept.boundClient.TryGetValue(uid, out bound) && bound == cid ? 1 : 0;
						kept.boundClient[uid] = cid; kept.tokens[uid] = token;
						Know(uid);
						w.writeInt(st); w.writeLong(cid); w.writeLong(uid); w.writeString(kept.names[uid]); w.writeString(Picture(uid));
						WriteScores(w, RowOf(0, uid, false));
						break;
					}
				case "scorelist":   // one page of the group's board, highest first
					{
						int board = (int)L(f, "boardtype"), page = (int)L(f, "page"), size = (int)L(f, "pagesize");
						if (size <= 0) size = 5;
						st = badApp || (board != 0 && board != 1) ? 3 : board == 1 || uid > 0 ? Auth(uid, token) : 0;
						if (st != 0) { w.writeInt(st); break; }
						var rows = Group(group).Where(r => board == 0 || r.Key == uid || FriendSet(uid).Contains(r.Key))
							.OrderByDescending(r => r.Value.High).ThenByDescending(r => r.Value.E0).ThenBy(r => r.Key).ToList();
						int pages = Math.Max(1, (rows.Count + size - 1) / size);
						if (page <= 0) { int at = rows.FindIndex(r => r.Key == uid); page = at < 0 ? 1 : at / size + 1; }   // first view: the player's own page
						page = Math.Min(page, pages);
						var part = rows.Skip((page - 1) * size).Take(size).ToList();
						w.writeInt(0); w.writeInt(size); w.writeInt(page); w.writeInt(pages); w.writeInt(part.Count);
						foreach (var r in part) { w.writeLong(r.Key); w.writeString(NameOf(r.Key)); WriteScores(w, r.Value); }
						break;
					}
				case "friendlist":   // the user's Weibo friends (data file) with their scores in the group
					{
						st = badApp ? 3 : Auth(uid, token);
						if (st != 0) { w.writeInt(st); break; }
						var ids = FriendSet(uid).OrderBy(x => x).ToList();
						w.writeInt(0); w.writeInt(ids.Count);
						foreach (long id in ids) { w.writeLong(id); w.writeString(NameOf(id)); w.writeString(Picture(id)); WriteScores(w, RowOf(group, id, false)); }
						break;
					}
				case "updatescore":   // keeps the best score (with its extras) and the highest ie0 (level)
					{
						st = badApp ? 3 : Auth(uid, token);
						if (st == 0)
						{
							Row r = RowOf(group, uid, true);
							int high = (int)L(f, "highscore");
							if (high > r.High) { r.High = high; r.E1 = (int)L(f, "ie1"); r.E2 = (int)L(f, "ie2"); r.E3 = (int)L(f, "ie3"); }
							r.E0 = Math.Max(r.E0, (int)L(f, "ie0"));
						}
						w.writeInt(st);
						break;
					}
				case "outride":   // sgroup, percent of the group's other players with a lower best score (100 when none other)
					{
						if (badApp) { w.writeInt(3); break; }
						int high = (int)L(f, "highscore");
						var others = Group(group).Where(r => r.Key != uid).Select(r => r.Value.High).ToList();
						w.writeInt(0); w.writeInt(group); w.writeInt(others.Count == 0 ? 100 : others.Count(x => x < high) * 100 / others.Count);
						break;
					}
				case "getnewversion":   // status, version, update mode (1 optional, 2 forced), download address
					if (badApp) { w.writeInt(3); break; }
					w.writeInt(0); w.writeString(version); w.writeInt(updateMode); w.writeString(downloadUrl);
					break;
				case "recordsaction":   // keeps the log; 0 lets the client clear its copy
					{
						string action = S(f, "action");
						if (action != "") Actions.Add(cid + ": " + action);
						w.writeInt(action != "" ? 0 : 1);
						break;
					}
				case "redeemcode":   // status (0 ok, 1 unknown or already used by this client, -1 no client), type, filed
					{
						string code = S(f, "redeemCode").Trim().ToLowerInvariant();
						int[] goods;
						if (S(f, "gameid") != "3" || !kept.codes.TryGetValue(code, out goods)) st = 1;
						else if (cid <= 0) st = -1;
						else st = kept.redeemed.Add(code + "|" + cid) ? 0 : 1;
						w.writeInt(st); w.writeInt(st == 0 ? kept.codes[code][0] : 0); w.writeInt(st == 0 ? kept.codes[code][1] : 0);
						break;
					}
				default: return null;
			}
			return w.getBytesM();
		}

		/// <summary>0, or 2 without a Weibo id, or 4 when the token is missing or not the one the user signed in with.
		/// A user first seen here (signed in before this server started) is taken with its token.</summary>
		int Auth(long uid, string token)
		{
			if (uid <= 0) return 2;
			if (token == "") return 4;
			string known;
			if (kept.tokens.TryGetValue(uid, out known)) return known == token ? 0 : 4;
			kept.tokens[uid] = token;
			Know(uid);
			return 0;
		}

		/// <summary>Gives a signed-in user first seen here a name: the configured one for WEIBO_USER_ID, else NameOf's.</summary>
		void Know(long uid)
		{
			if (!kept.names.ContainsKey(uid)) kept.names[uid] = uid.ToString() == weiboUserId ? weiboUserName : NameOf(uid);
		}

		/// <summary>A client id: a positive one is kept (also one given before this server started), else a new one.</summary>
		long Client(long cid)
		{
			if (cid <= 0) cid = kept.nextCid++;
			kept.nextCid = Math.Max(kept.nextCid, cid + 1);
			return cid;
		}

		IEnumerable<KeyValuePair<long, Row>> Group(int group)
		{
			Dictionary<long, Row> g;
			return kept.scores.TryGetValue(group, out g) ? g : Enumerable.Empty<KeyValuePair<long, Row>>();
		}

		Row RowOf(int group, long id, bool create)
		{
			Dictionary<long, Row> g;
			if (!kept.scores.TryGetValue(group, out g)) { if (!create) return new Row(); kept.scores[group] = g = new Dictionary<long, Row>(); }
			Row r;
			if (!g.TryGetValue(id, out r)) { r = new Row(); if (create) g[id] = r; }
			return r;
		}

		HashSet<long> FriendSet(long id)
		{
			HashSet<long> s;
			if (!kept.friends.TryGetValue(id, out s)) kept.friends[id] = s = new HashSet<long>();
			return s;
		}

		string NameOf(long id) { string n; return kept.names.TryGetValue(id, out n) ? n : "weibo_" + id; }
		string Picture(long id) { return "http://127.0.0.1:" + Port + "/avatar/" + id + ".png"; }
		static void WriteScores(Reply w, Row r) { w.writeInt(r.High); w.writeInt(r.E0); w.writeInt(r.E1); w.writeInt(r.E2); w.writeInt(r.E3); }
		static string S(Dictionary<string, string> f, string k) { string v; return f.TryGetValue(k, out v) ? v : ""; }
		static long L(Dictionary<string, string> f, string k) { long v; return long.TryParse(S(f, k), out v) ? v : -1; }
	}

	/// <summary>A reply as the game's JalriTo.Net.Stream reads it: big-endian numbers, a string as its UTF-8 bytes after a 2-byte length.</summary>
	class Reply
	{
		readonly MemoryStream buf = new MemoryStream();
		public void writeInt(int v) { Write(v, 4); }
		public void writeLong(long v) { Write(v, 8); }
		public void writeString(string s) { byte[] b = Encoding.UTF8.GetBytes(s ?? ""); Write(b.Length, 2); buf.Write(b, 0, b.Length); }
		public byte[] getBytesM() { return buf.ToArray(); }
		void Write(long v, int n) { for (int i = n - 1; i >= 0; i--) buf.WriteByte((byte)(v >> (i * 8))); }
	}
}
