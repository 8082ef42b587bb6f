// Stand-in for Easy Save 2 (Moodkie): each file is a JSON object of tag -> value in Application.persistentDataPath.
// "name?tag=t&encrypt=true&password=p" is entry t of file name ("" without a tag); encryption is not done.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public class ES2
{
	static string Parse (string path, out string tag)
	{
		string[] parts = path.Split('?');
		tag = "";
		if (parts.Length > 1)
			foreach (string p in parts[1].Split('&'))
				if (p.StartsWith("tag=")) tag = p.Substring(4);
		return Path.Combine(Application.persistentDataPath, parts[0]);
	}

	static JsonObject Read (string file)
	{
		return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject();
	}

	static void Write (string file, JsonObject data)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, data.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
	}

	public static void Save<T> (T data, string path)
	{
		string file = Parse(path, out string tag);
		JsonObject o = tag == "" ? new JsonObject() : Read(file);
		o[tag] = JsonSerializer.SerializeToNode(data);
		Write(file, o);
	}

	public static T Load<T> (string path)
	{
		string file = Parse(path, out string tag);
		JsonObject o = Read(file);
		if (!o.ContainsKey(tag)) throw new FileNotFoundException("ES2: nothing saved at " + path);
		return o[tag].Deserialize<T>();
	}

	public static List<T> LoadList<T> (string path) { return Load<List<T>>(path); }

	public static bool Exists (string path)
	{
		string file = Parse(path, out string tag);
		return tag == "" ? File.Exists(file) : Read(file).ContainsKey(tag);
	}

	public static void Delete (string path)
	{
		string file = Parse(path, out string tag);
		if (tag == "" || !File.Exists(file)) { File.Delete(file); return; }
		JsonObject o = Read(file);
		o.Remove(tag);
		Write(file, o);
	}
}
