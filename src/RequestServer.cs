using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

/// <summary>
/// Client of the game server (coupons, in-app receipt checks, invites). Each request is posted as a
/// form to GAME_SERVER_URL and answered by exactly one event on the main thread: the reply body
/// (a JSON object), or "" on any failure.
/// </summary>
public class RequestServer : MonoBehaviour
{
	public delegate void HttpRequestDelegate(int id, string resData);

	public event HttpRequestDelegate OnHttpRequest;				// coupon
	public event HttpRequestDelegate OnHttpRequestVerification;	// in-app receipt
	public event HttpRequestDelegate OnHttpRequestInviteCount;
	public event HttpRequestDelegate OnHttpRequestInviteUser;

	// Id of the next receipt request; Setup reads verificationRequestID - 1 as the last one.
	public int verificationRequestID;
	// Receipt id -> reward given (or failure shown). Registered false when the request is sent,
	// so Setup's timeout can tell a finished purchase from a lost one.
	public Dictionary<int, bool> isProvideDic = new Dictionary<int, bool>();

	private int _requestID;
	private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

	public int requestCoupon(string couponCode)
	{
		return _send("coupon", _requestID++, (i, s) => OnHttpRequest?.Invoke(i, s),
			"uuid", Singleton<UserData>.Instance.uuid, "code", couponCode);
	}

	public int requestInappReceipt(int itemIndex, string signData, string signature)
	{
		int id = verificationRequestID++;
		isProvideDic[id] = false;
		return _send("receipt", id, (i, s) => OnHttpRequestVerification?.Invoke(i, s),
			"itemIndex", itemIndex.ToString(), "receipt1", signData, "receipt2", signature);
	}

	public int requestInviteCount(string uuid, string inviteCode)
	{
		return _send("invite/count", _requestID++, (i, s) => OnHttpRequestInviteCount?.Invoke(i, s),
			"uuid", uuid, "invite_code", inviteCode);
	}

	public int requestInviteUser(string uuid, string friendCode)
	{
		return _send("invite/user", _requestID++, (i, s) => OnHttpRequestInviteUser?.Invoke(i, s),
			"uuid", uuid, "friend_code", friendCode);
	}

	// Waits for the reply (the client's timeout at most) and raises it on the next frame.
	private int _send(string path, int id, Action<int, string> raise, params string[] form)
	{
		var fields = new Dictionary<string, string>();
		for (int i = 0; i < form.Length; i += 2)
			fields[form[i]] = form[i + 1];

		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url)) url = "http://127.0.0.1:8642/";
		if (!url.EndsWith("/")) url += "/";

		string res;
		try { res = Task.Run(() => _post(new Uri(new Uri(url), path), fields)).Result; }
		catch (Exception) { res = ""; }

		StartCoroutine(_raise(raise, id, res));
		return id;
	}

	private IEnumerator _raise(Action<int, string> raise, int id, string res)
	{
		yield return null;
		raise(id, res);
	}

	private static async Task<string> _post(Uri uri, Dictionary<string, string> fields)
	{
		using (var res = await _client.PostAsync(uri, new FormUrlEncodedContent(fields)))
		{
			string body = await res.Content.ReadAsStringAsync();
			if (!res.IsSuccessStatusCode) return "";
			using (var doc = JsonDocument.Parse(body))
				return doc.RootElement.ValueKind == JsonValueKind.Object ? body : "";
		}
	}
}
