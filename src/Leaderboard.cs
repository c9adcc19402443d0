using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Client of the ranking server. Boards are named APP, or APP + "_" + world for one world. Every
/// answer is the server's JSON text (status, me, toprivals, bottomrivals, curTime, nextReset) and
/// reaches the callback before the call returns. Successful answers (status 0) are kept per board
/// and tab until RemoveAllCache or setNick, so reopening a tab needs no new request.
/// </summary>
public static class Leaderboard
{
	public enum Type
	{
		Weekly = 0,
		Total
	}

	// 랭킹 보드 이름의 앞부분.
	public const string APP = "gunner";

	/// <summary>
	/// The device account the scores are recorded under. UISplash sets it at start.
	/// </summary>
	public static string ID = string.Empty;

	private static Dictionary<string, string> cache = new Dictionary<string, string>();

	/// <summary>
	/// Records score on board app and answers the weekly board.
	/// </summary>
	public static void setget(string app, string id, int score, System.Action<string> callback)
	{
		string json = RankingServer.SetGet(app, id, score);

		answer(app, Type.Weekly, json, callback);
	}

	/// <summary>
	/// Answers the total board of app.
	/// </summary>
	public static void getRank(string app, string id, System.Action<string> callback)
	{
		string json = RankingServer.GetRank(app, id);

		answer(app, Type.Total, json, callback);
	}

	/// <summary>
	/// Stores the nick on board app (and the per-world boards under it). Every cached board is
	/// dropped, since each may show the old nick.
	/// </summary>
	public static void setNick(string app, string id, string nick, System.Action<string> callback)
	{
		string json = RankingServer.SetNick(app, id, nick);

		RemoveAllCache();

		if(callback != null)
		{
			callback(json);
		}
	}

	public static bool HasCache(string app, Type type)
	{
		return cache.ContainsKey(cacheKey(app, type));
	}

	/// <summary>
	/// The kept answer, or null when there is none.
	/// </summary>
	public static string GetCache(string app, Type type)
	{
		string json;
		if(cache.TryGetValue(cacheKey(app, type), out json))
		{
			return json;
		}
		return null;
	}

	public static void RemoveAllCache()
	{
		cache.Clear();
	}

	private static void answer(string app, Type type, string json, System.Action<string> callback)
	{
		// 실패한 답은 저장하지 않는다. 저장하면 다시 시도해도 같은 오류만 보인다.
		if(isSuccess(json))
		{
			cache[cacheKey(app, type)] = json;
		}
		else
		{
			cache.Remove(cacheKey(app, type));
		}

		if(callback != null)
		{
			callback(json);
		}
	}

	private static bool isSuccess(string json)
	{
		JSON.JSONObject obj = JSON.JSONObject.Parse(json);
		return obj != null && obj.ContainsKey("status") && (int)obj.GetNumber("status") == 0;
	}

	private static string cacheKey(string app, Type type)
	{
		return app + "#" + (int)type;
	}
}
