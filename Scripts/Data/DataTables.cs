using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

// Tables ("ori data") are JSON files under Resources/Data, read once through Resources.Load.
public static class DataTables
{
	/// <summary>
	/// IncludeFields is needed because every table row keeps its columns in public fields. The enum
	/// converter lets enum fields such as BoxType be written by member name.
	/// </summary>
	private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

	public static T Read<T>(string file)
	{
		TextAsset text = Resources.Load("Data/" + file) as TextAsset;
		// A missing file makes the load return null, so this throws instead of returning an empty
		// table.
		return JsonSerializer.Deserialize<T>(text.text, options);
	}
}

public class OriData
{
	public int id;
}

public class OriTable<T> where T : OriData
{
	private string file;
	private List<T> rows;

	public OriTable(string _file)
	{
		file = _file;
	}

	public List<T> Rows
	{
		get
		{
			if (rows == null)
			{
				// The file is parsed on the first access and cached, so later reads never go back
				// to Resources.
				rows = DataTables.Read<List<T>>(file);
			}
			return rows;
		}
	}

	public T Get(int id)
	{
		// This returns the first row with that id, or null when there is none. With a duplicated
		// id, the later rows are never reached.
		return Rows.Find(row => row.id == id);
	}

	public List<int> IDs()
	{
		return Rows.ConvertAll(row => row.id);
	}
}

// An int column written in the table as an enum member name (e.g. "LongGunShotgun").
public class EnumNameConverter<E> : JsonConverter<int> where E : struct, Enum
{
	public override int Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
	{
		// Enum.Parse throws on a name that E does not define. The stored int is that member's
		// numeric value.
		return Convert.ToInt32(Enum.Parse<E>(reader.GetString()));
	}

	public override void Write(Utf8JsonWriter writer, int value, JsonSerializerOptions options)
	{
		writer.WriteStringValue(Enum.GetName(typeof(E), value));
	}
}

// Realtime data: every property reads and writes its own PlayerPrefs key ("<prefix><property>"),
// so whatever a caller changes is saved at once.
public class RealtimeData
{
	protected string prefix;

	public RealtimeData(string _prefix)
	{
		prefix = _prefix;
	}

	protected int Get([CallerMemberName] string name = null)
	{
		return GameDataSave.GetInt(prefix + name);
	}

	protected void Set(int value, [CallerMemberName] string name = null)
	{
		GameDataSave.SetInt(prefix + name, value);
	}

	protected bool GetBool([CallerMemberName] string name = null)
	{
		return GameDataSave.GetInt(prefix + name) == 1;
	}

	protected void SetBool(bool value, [CallerMemberName] string name = null)
	{
		GameDataSave.SetInt(prefix + name, value ? 1 : 0);
	}
}
