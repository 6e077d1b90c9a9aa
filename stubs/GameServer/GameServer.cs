// Stand-in for the game's server: coupons (coupons.tsv beside the program, once per device), invite
// codes and counts (kept while it runs) and in-app receipt checks. Answers RequestServer's form posts
// (POST coupon, receipt, invite/count, invite/user) with the JSON its handlers read. 127.0.0.1 only.
// Receipts are answered "not verified" unless a test's own call sets VerifiesReceipts.
// Errors: -1 OK, 1 unknown code / bad receipt, 2 coupon used or a friend code already entered,
// 3 own invite code, 4 no device id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;

public class GameServer
{
	readonly HttpListener _listener = new HttpListener();
	readonly Dictionary<string, (int type, int count)> _coupons = new(StringComparer.OrdinalIgnoreCase);
	readonly HashSet<string> _used = new();				// "CODE uuid"
	readonly Dictionary<string, string> _codes = new();	// uuid -> its invite code
	readonly Dictionary<string, string> _entered = new();	// uuid -> friend code it entered
	readonly Random _random = new();
	// Receipt checks pass only when a test's own call sets this; nothing else does.
	public bool VerifiesReceipts = false;
	public string Url { get; }

	public GameServer(int port, string couponFile)
	{
		foreach (string line in File.ReadAllLines(couponFile)) {
			string[] f = line.Split('\t');
			if (f.Length == 3 && !line.StartsWith("#"))
				_coupons[f[0].Trim()] = (int.Parse(f[1]), int.Parse(f[2]));
		}
		Url = $"http://127.0.0.1:{port}/";
		_listener.Prefixes.Add(Url);
	}

	public void Start() { _listener.Start(); Task.Run(Loop); }

	public void Stop() { _listener.Close(); }

	async Task Loop()
	{
		while (true) {
			HttpListenerContext ctx;
			try { ctx = await _listener.GetContextAsync(); } catch (Exception) { return; }
			try {
				string reply = Answer(ctx.Request);
				ctx.Response.StatusCode = reply == null ? 404 : 200;
				ctx.Response.ContentType = "application/json";
				byte[] b = Encoding.UTF8.GetBytes(reply ?? "");
				ctx.Response.OutputStream.Write(b, 0, b.Length);
				ctx.Response.Close();
			} catch (Exception) { }
		}
	}

	string Answer(HttpListenerRequest req)
	{
		var f = HttpUtility.ParseQueryString(new StreamReader(req.InputStream).ReadToEnd());
		string path = req.Url.AbsolutePath, uuid = f["uuid"];
		if (path == "/receipt") return Receipt(f["itemIndex"], f["receipt1"], f["receipt2"]);
		if (path != "/coupon" && path != "/invite/count" && path != "/invite/user") return null;
		if (uuid == "") return "{\"error\":4}";
		if (path == "/coupon") return Coupon(uuid, f["code"]);
		if (path == "/invite/count") return InviteCount(uuid, f["invite_code"]);
		return InviteUser(uuid, f["friend_code"]);
	}

	string Coupon(string uuid, string code)
	{
		if (!_coupons.TryGetValue(code, out var c)) return "{\"error\":1}";
		if (!_used.Add(code.ToUpperInvariant() + " " + uuid)) return "{\"error\":2}";
		return $"{{\"error\":-1,\"itemtype\":{c.type},\"itemcount\":{c.count}}}";
	}

	// Verified, once a test allows it, when receipt1 is the purchase's JSON with the same itemIndex
	// and receipt2 (the signature) is present.
	string Receipt(string index, string receipt1, string receipt2)
	{
		if (!VerifiesReceipts) return "{\"error\":1}";
		try {
			using var doc = JsonDocument.Parse(receipt1);
			int n = doc.RootElement.GetProperty("itemIndex").GetInt32();
			if (n == int.Parse(index) && !string.IsNullOrEmpty(receipt2))
				return $"{{\"error\":-1,\"itemIndex\":{n}}}";
		} catch (Exception) { }
		return "{\"error\":1}";
	}

	// The device keeps its code; a new device keeps the code it sends if well-formed and free.
	string InviteCount(string uuid, string code)
	{
		if (!_codes.TryGetValue(uuid, out string own)) {
			own = Regex.IsMatch(code, "^[A-Z0-9]{8}$") && !_codes.ContainsValue(code) ? code : NewCode();
			_codes[uuid] = own;
		}
		int count = 0;
		foreach (string c in _entered.Values)
			if (c == own) count++;
		return $"{{\"error\":-1,\"invite_code\":\"{own}\",\"invite_count\":{count}}}";
	}

	string InviteUser(string uuid, string friend)
	{
		if (!_codes.ContainsValue(friend)) return "{\"error\":1}";
		if (_codes.TryGetValue(uuid, out string own) && own == friend) return "{\"error\":3}";
		if (!_entered.TryAdd(uuid, friend)) return "{\"error\":2}";
		return "{\"error\":-1}";
	}

	string NewCode()
	{
		const string abc = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		char[] s = new char[8];
		do {
			for (int i = 0; i < 8; i++) s[i] = abc[_random.Next(abc.Length)];
		} while (_codes.ContainsValue(new string(s)));
		return new string(s);
	}

	// Port from the first argument or GAME_SERVER_PORT [8642]; runs until the process is ended.
	static void Main(string[] args)
	{
		string p = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		var server = new GameServer(string.IsNullOrEmpty(p) ? 8642 : int.Parse(p),
			Path.Combine(AppContext.BaseDirectory, "coupons.tsv"));
		server.Start();
		Console.WriteLine("Game server listening on " + server.Url);
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}
}
