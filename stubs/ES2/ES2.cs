// Stand-in for the save-file plug-in (ES2) as the game calls it: Save, Load, Exists and Delete on
// paths "file?tag=name". A file lives in Application.persistentDataPath and holds a JSON object
// mapping each tag to the JSON text of its value. Not the plug-in's code.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
	/// <summary>Writes value under the path's tag, keeping the file's other tags.</summary>
	public static void Save<T>(T value, string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		Directory.CreateDirectory(Application.persistentDataPath);
		JsonObject tags = ReadTags(file) ?? new JsonObject();
		tags[tag] = JsonSerializer.SerializeToNode(value);
		File.WriteAllText(FullPath(file), tags.ToJsonString());
	}

	/// <summary>Reads the value under the path's tag.</summary>
	public static T Load<T>(string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		return ReadTags(file)[tag].Deserialize<T>();
	}

	/// <summary>Whether the file exists, or with a tag, whether the file holds that tag.</summary>
	public static bool Exists(string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		if (tag == null)
		{
			return File.Exists(FullPath(file));
		}
		JsonObject tags = ReadTags(file);
		return tags != null && tags.ContainsKey(tag);
	}

	/// <summary>Removes the file.</summary>
	public static void Delete(string path)
	{
		File.Delete(FullPath(path));
	}

	static void Split(string path, out string file, out string tag)
	{
		file = path;
		tag = null;
		int q = path.IndexOf('?');
		if (q < 0)
		{
			return;
		}
		file = path.Substring(0, q);
		foreach (string part in path.Substring(q + 1).Split('&'))
		{
			if (part.StartsWith("tag="))
			{
				tag = part.Substring(4);
			}
		}
	}

	static string FullPath(string file)
	{
		return Path.Combine(Application.persistentDataPath, file);
	}

	static JsonObject ReadTags(string file)
	{
		string full = FullPath(file);
		if (!File.Exists(full))
		{
			return null;
		}
		return (JsonObject)JsonNode.Parse(File.ReadAllText(full));
	}
}
