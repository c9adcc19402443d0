using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The save store behind UserData. It lives in memory and is read from and written to the data
/// folder through ES2 in one file with two tags: "share" holds the values shared by every game on
/// the device (id, gold, maxwave_N, unlocked worlds), "private" the values of each game by its app
/// key ("gunner"). open() reads what the last save() wrote; nothing reaches the disk until save().
/// </summary>
public static class DB
{
	private const string FILE = "userdata.dat";
	private const string SHARE_TAG = "share";
	private const string PRIVATE_TAG = "private";

	private static Dictionary<string, string> share;
	private static Dictionary<string, Dictionary<string, string>> privates;

	/// <summary>
	/// Reads the store from disk, dropping values set since the last save. A missing file gives an
	/// empty store.
	/// </summary>
	public static void open()
	{
		share = null;
		privates = null;

		if(ES2.Exists(FILE + "?tag=" + SHARE_TAG))
		{
			share = ES2.Load<Dictionary<string, string>>(FILE + "?tag=" + SHARE_TAG);
		}
		if(ES2.Exists(FILE + "?tag=" + PRIVATE_TAG))
		{
			privates = ES2.Load<Dictionary<string, Dictionary<string, string>>>(FILE + "?tag=" + PRIVATE_TAG);
		}

		if(share == null)
		{
			share = new Dictionary<string, string>();
		}
		if(privates == null)
		{
			privates = new Dictionary<string, Dictionary<string, string>>();
		}
	}

	/// <summary>
	/// Writes the whole store, so the next open() finds it.
	/// </summary>
	public static void save()
	{
		ensureOpen();
		ES2.Save<Dictionary<string, string>>(share, FILE + "?tag=" + SHARE_TAG);
		ES2.Save<Dictionary<string, Dictionary<string, string>>>(privates, FILE + "?tag=" + PRIVATE_TAG);
	}

	/// <summary>
	/// The shared values. The store is opened on first use if open() has not run yet.
	/// </summary>
	internal static Dictionary<string, string> Share
	{
		get
		{
			ensureOpen();
			return share;
		}
	}

	/// <summary>
	/// The private values of app, created empty when create is set and app has none yet; otherwise
	/// null for an app with none.
	/// </summary>
	internal static Dictionary<string, string> Private(string app, bool create)
	{
		ensureOpen();

		Dictionary<string, string> values;
		if(!privates.TryGetValue(app, out values) || values == null)
		{
			if(!create)
			{
				return null;
			}
			values = new Dictionary<string, string>();
			privates[app] = values;
		}
		return values;
	}

	private static void ensureOpen()
	{
		if(share == null || privates == null)
		{
			open();
		}
	}
}
