// Stand-in for the game's ranking server (a server, not rebuilt), answered in-process for the
// game's Leaderboard client: weekly and total boards per board name, nicks, and the answers the
// client reads (status, me, toprivals, bottomrivals, curTime, nextReset). State is kept in
// ranking.json in Application.persistentDataPath, read on every call and rewritten on every change,
// so separate runs with other accounts fill the same boards. Not the server's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class RankingServer
{
	const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
	const string WeekFormat = "yyyy-MM-dd";
	const int Rivals = 5;

	/// <summary>Records score (above 0 raises this week's best and the total best) and answers the weekly board.</summary>
	public static string SetGet(string board, string id, int score)
	{
		if (string.IsNullOrEmpty(id))
		{
			return StatusOnly(-1);
		}
		DateTime now = DateTime.Now;
		string week = Monday(now).ToString(WeekFormat, CultureInfo.InvariantCulture);
		State state = Read();
		if (score > 0)
		{
			Dictionary<string, Entry> entries = Board(state, board);
			Entry e;
			if (!entries.TryGetValue(id, out e))
			{
				e = new Entry { Nick = RememberedNick(state, board, id) ?? id };
				entries[id] = e;
			}
			if (e.Week != week)
			{
				e.Week = week;
				e.Weekly = 0;
			}
			e.Weekly = Math.Max(e.Weekly, score);
			e.Total = Math.Max(e.Total, score);
			Write(state);
		}
		return Answer(state, board, id, true, now);
	}

	/// <summary>Answers the total board.</summary>
	public static string GetRank(string board, string id)
	{
		if (string.IsNullOrEmpty(id))
		{
			return StatusOnly(-1);
		}
		return Answer(Read(), board, id, false, DateTime.Now);
	}

	/// <summary>Sets the nick on board and on every board named board + "_..."; new entries there get it too.</summary>
	public static string SetNick(string board, string id, string nick)
	{
		if (string.IsNullOrEmpty(id))
		{
			return StatusOnly(-1);
		}
		nick = nick ?? string.Empty;
		State state = Read();
		foreach (KeyValuePair<string, Dictionary<string, Entry>> b in state.Boards)
		{
			Entry e;
			if (Covers(board, b.Key) && b.Value.TryGetValue(id, out e))
			{
				e.Nick = nick;
			}
		}
		// A broader name set now overrides what was remembered for the narrower names it covers.
		foreach (KeyValuePair<string, Dictionary<string, string>> n in state.Nicks)
		{
			if (Covers(board, n.Key))
			{
				n.Value.Remove(id);
			}
		}
		Dictionary<string, string> nicks;
		if (!state.Nicks.TryGetValue(board, out nicks))
		{
			nicks = new Dictionary<string, string>();
			state.Nicks[board] = nicks;
		}
		nicks[id] = nick;
		Write(state);
		return StatusOnly(0);
	}

	sealed class Entry
	{
		public string Nick { get; set; }
		public int Weekly { get; set; }
		/// <summary>The Monday (yyyy-MM-dd) of the week Weekly was scored in.</summary>
		public string Week { get; set; }
		public int Total { get; set; }
	}

	sealed class State
	{
		public Dictionary<string, Dictionary<string, Entry>> Boards { get; set; } = new Dictionary<string, Dictionary<string, Entry>>();
		/// <summary>Nicks set per board name (or prefix of board names), for entries made later.</summary>
		public Dictionary<string, Dictionary<string, string>> Nicks { get; set; } = new Dictionary<string, Dictionary<string, string>>();
	}

	static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "ranking.json"); }
	}

	static State Read()
	{
		State state = null;
		if (File.Exists(FilePath))
		{
			try
			{
				state = JsonSerializer.Deserialize<State>(File.ReadAllText(FilePath));
			}
			catch (JsonException)
			{
				Debug.LogWarning("RankingServer: ranking.json is unreadable; starting empty");
			}
		}
		state = state ?? new State();
		state.Boards = state.Boards ?? new Dictionary<string, Dictionary<string, Entry>>();
		state.Nicks = state.Nicks ?? new Dictionary<string, Dictionary<string, string>>();
		return state;
	}

	static void Write(State state)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		string temp = FilePath + ".tmp";
		File.WriteAllText(temp, JsonSerializer.Serialize(state, new JsonSerializerOptions { WriteIndented = true }));
		File.Move(temp, FilePath, true);
	}

	static Dictionary<string, Entry> Board(State state, string board)
	{
		Dictionary<string, Entry> entries;
		if (!state.Boards.TryGetValue(board, out entries) || entries == null)
		{
			entries = new Dictionary<string, Entry>();
			state.Boards[board] = entries;
		}
		return entries;
	}

	/// <summary>Whether a nick set on name applies to the board named board.</summary>
	static bool Covers(string name, string board)
	{
		return board == name || board.StartsWith(name + "_", StringComparison.Ordinal);
	}

	/// <summary>The nick remembered for id on the most specific name covering board, or null.</summary>
	static string RememberedNick(State state, string board, string id)
	{
		string found = null;
		int foundLength = -1;
		foreach (KeyValuePair<string, Dictionary<string, string>> n in state.Nicks)
		{
			string nick;
			if (Covers(n.Key, board) && n.Key.Length > foundLength && n.Value != null && n.Value.TryGetValue(id, out nick))
			{
				found = nick;
				foundLength = n.Key.Length;
			}
		}
		return found;
	}

	static DateTime Monday(DateTime t)
	{
		return t.Date.AddDays(-(((int)t.DayOfWeek + 6) % 7));
	}

	static string StatusOnly(int status)
	{
		return new JsonObject { ["status"] = status }.ToJsonString();
	}

	static string Answer(State state, string board, string id, bool weekly, DateTime now)
	{
		string week = Monday(now).ToString(WeekFormat, CultureInfo.InvariantCulture);
		var answer = new JsonObject();
		Dictionary<string, Entry> entries;
		Entry mine;
		if (!state.Boards.TryGetValue(board, out entries) || entries == null || !entries.TryGetValue(id, out mine) || mine == null || mine.Total <= 0)
		{
			answer["status"] = -2;
		}
		else
		{
			var ranked = new List<KeyValuePair<string, Entry>>();
			foreach (KeyValuePair<string, Entry> e in entries)
			{
				if (e.Value != null && e.Value.Total > 0)
				{
					ranked.Add(e);
				}
			}
			ranked.Sort((a, b) =>
			{
				int sa = weekly ? WeeklyScore(a.Value, week) : a.Value.Total;
				int sb = weekly ? WeeklyScore(b.Value, week) : b.Value.Total;
				return sa != sb ? sb.CompareTo(sa) : string.CompareOrdinal(a.Key, b.Key);
			});
			int me = ranked.FindIndex(e => e.Key == id);
			var top = new JsonArray();
			for (int i = Math.Max(0, me - Rivals); i < me; ++i)
			{
				top.Add(Row(ranked[i], i + 1, week));
			}
			var bottom = new JsonArray();
			for (int i = me + 1; i < ranked.Count && i <= me + Rivals; ++i)
			{
				bottom.Add(Row(ranked[i], i + 1, week));
			}
			answer["status"] = 0;
			answer["me"] = Row(ranked[me], me + 1, week);
			answer["toprivals"] = top;
			answer["bottomrivals"] = bottom;
		}
		answer["curTime"] = now.ToString(TimeFormat, CultureInfo.InvariantCulture);
		answer["nextReset"] = Monday(now).AddDays(7).ToString(TimeFormat, CultureInfo.InvariantCulture);
		return answer.ToJsonString();
	}

	static int WeeklyScore(Entry e, string week)
	{
		return e.Week == week ? e.Weekly : 0;
	}

	static JsonObject Row(KeyValuePair<string, Entry> e, int rank, string week)
	{
		return new JsonObject
		{
			["rank"] = rank,
			["nick"] = e.Value.Nick ?? e.Key,
			["score"] = e.Value.Total,
			["seasonScore"] = WeeklyScore(e.Value, week),
		};
	}
}
