using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Named values in the save store (DB). Shared values are one per device; private values are kept
/// per app key. A key never set reads null as a string and 0 as an int. Changes reach the disk
/// only with DB.save().
/// </summary>
public static class UserData
{
	// 공용 값으로 저장되는 월드 잠금 해제 표시. "unlock_world_3" = 1
	private const string UNLOCK_WORLD = "unlock_world_";

	#region Share
	public static void SetShareStr(string key, string value)
	{
		DB.Share[key] = value;
	}

	public static string GetShareStr(string key)
	{
		string value;
		if(DB.Share.TryGetValue(key, out value))
		{
			return value;
		}
		return null;
	}

	public static void SetShareInt(string key, int value)
	{
		SetShareStr(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static int GetShareInt(string key)
	{
		return toInt(GetShareStr(key));
	}
	#endregion

	#region Private
	public static void SetPrivateStr(string app, string key, string value)
	{
		DB.Private(app, true)[key] = value;
	}

	public static string GetPrivateStr(string app, string key)
	{
		Dictionary<string, string> values = DB.Private(app, false);
		string value;
		if(values != null && values.TryGetValue(key, out value))
		{
			return value;
		}
		return null;
	}

	public static void SetPrivateInt(string app, string key, int value)
	{
		SetPrivateStr(app, key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static int GetPrivateInt(string app, string key)
	{
		return toInt(GetPrivateStr(app, key));
	}
	#endregion

	#region World
	/// <summary>
	/// A free world (price 0) is always open; any other only after UnlockWorld.
	/// </summary>
	public static bool IsUnlockWorld(int n)
	{
		if(0 <= n && n < Define.Worlds.Length && Define.Worlds[n].price == 0)
		{
			return true;
		}
		return GetShareInt(UNLOCK_WORLD + n) != 0;
	}

	/// <summary>
	/// Marks world n as open. The caller saves (PlayerData.save) to keep it.
	/// </summary>
	public static void UnlockWorld(int n)
	{
		SetShareInt(UNLOCK_WORLD + n, 1);
	}
	#endregion

	/// <summary>
	/// A missing or non-numeric value reads 0.
	/// </summary>
	private static int toInt(string value)
	{
		int result;
		if(value != null && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		return 0;
	}
}
