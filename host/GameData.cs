// Stands in for Unity's scene serialization of the config tables: fills a MenuDataController or a DataController
// from data/game.json, whose property names are the controllers' public field names (numbers for enums and flags).
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

public static class GameData
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "data", "game.json"); } }

	// Every public instance field named like a table of the file gets a fresh copy of that table; others stay as they are.
	public static void Load(object controller)
	{
		using (JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(FilePath)))
		{
			foreach (FieldInfo field in controller.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				JsonElement table;
				if (doc.RootElement.TryGetProperty(field.Name, out table))
					field.SetValue(controller, table.Deserialize(field.FieldType, options));
			}
		}
	}
}
