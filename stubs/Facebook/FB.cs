/*
 * Stand-in for the Facebook Unity SDK (FB, FBResult, Facebook.HttpMethod and the callback delegates).
 * Not the real SDK and no network: a local sign-in service. Login signs in a local user whose id and
 * name come from FACEBOOK_STUB_USER_ID (default "1000001") and FACEBOOK_STUB_USER_NAME (default
 * "Local Player"); AppRequest answers the ids listed in FACEBOOK_STUB_INVITES (comma-separated), or a
 * cancel when it is empty. Every call prints a line; Init answers at once, and the dialogs (Login,
 * AppRequest, Feed) and API calls answer through their callbacks on the next frame, as the SDK's
 * answers come back once the user has acted.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}
}

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);

public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	/// <summary>Null on success.</summary>
	public string Error { get; private set; }
	public string Text { get; private set; }
}

public static class FB
{
	static bool initialized;
	static bool loggedIn;
	static string userId = "";
	static int requestCount;

	public static bool IsInitialized { get { return initialized; } }
	public static bool IsLoggedIn { get { return loggedIn; } }
	/// <summary>The signed-in user's id; "" when nobody is signed in.</summary>
	public static string UserId { get { return loggedIn ? userId : ""; } }
	public static string AccessToken { get { return loggedIn ? "local-token-" + userId : ""; } }

	static string Env(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	/// <summary>The callback gets the result on the next frame.</summary>
	static void Later(FacebookDelegate callback, FBResult result)
	{
		if (callback != null)
			Engine.NextFrame(() => callback(result));
	}

	static void Answer(FacebookDelegate callback, Dictionary<string, object> answer)
	{
		Later(callback, new FBResult(Json.Serialize(answer)));
	}

	static void NotLoggedIn(FacebookDelegate callback)
	{
		Later(callback, new FBResult("{}", "not logged in"));
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		Console.WriteLine("[Facebook] Init");
		initialized = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		string user = Env("FACEBOOK_STUB_USER_ID", "1000001");
		Console.WriteLine("[Facebook] Login scope=" + scope + " user=" + user);
		// The user is signed in once the dialog answers.
		Engine.NextFrame(() =>
		{
			userId = user;
			loggedIn = true;
			if (callback != null)
				callback(new FBResult(Json.Serialize(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", userId }, { "access_token", AccessToken } })));
		});
	}

	public static void Logout()
	{
		Console.WriteLine("[Facebook] Logout");
		loggedIn = false;
	}

	/// <summary>Graph query; only "/me" (with an optional fields= list) is known.</summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Console.WriteLine("[Facebook] API " + method + " " + query);
		if (!loggedIn)
		{
			NotLoggedIn(callback);
			return;
		}
		string path = query.Split('?')[0].TrimEnd('/');
		if (path != "/me" && path != "me")
		{
			Later(callback, new FBResult("{}", "unsupported query " + query));
			return;
		}
		Dictionary<string, object> user = new Dictionary<string, object>();
		user["id"] = userId;
		int at = query.IndexOf("fields=", StringComparison.Ordinal);
		string fields = at < 0 ? "name" : query.Substring(at + 7).Split('&')[0];
		foreach (string field in fields.Split(','))
		{
			switch (field.Trim())
			{
				case "name": user["name"] = Env("FACEBOOK_STUB_USER_NAME", "Local Player"); break;
				case "email": user["email"] = userId + "@local.invalid"; break;
				case "location": user["location"] = new Dictionary<string, object> { { "name", "Local" } }; break;
				case "locale": user["locale"] = "en_US"; break;
				case "gender": user["gender"] = "unspecified"; break;
				case "birthday": user["birthday"] = "01/01/2000"; break;
			}
		}
		Answer(callback, user);
	}

	public static void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		Console.WriteLine("[Facebook] AppRequest \"" + message + "\"");
		if (!loggedIn)
		{
			NotLoggedIn(callback);
			return;
		}
		List<object> ids = new List<object>();
		foreach (string id in Env("FACEBOOK_STUB_INVITES", "").Split(','))
		{
			if (id.Trim() != "" && (maxRecipients == null || ids.Count < maxRecipients.Value))
				ids.Add(id.Trim());
		}
		if (ids.Count == 0)
		{
			Answer(callback, new Dictionary<string, object> { { "cancelled", true } });
			return;
		}
		requestCount++;
		Answer(callback, new Dictionary<string, object> { { "request", requestCount.ToString() }, { "to", ids } });
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
		string linkDescription = "", string picture = "", FacebookDelegate callback = null)
	{
		Console.WriteLine("[Facebook] Feed link=" + link + " name=\"" + linkName + "\"");
		if (!loggedIn)
		{
			NotLoggedIn(callback);
			return;
		}
		requestCount++;
		Answer(callback, new Dictionary<string, object> { { "id", userId + "_" + requestCount } });
	}
}
