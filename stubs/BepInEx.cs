// Stands in for BepInEx 5: the plugin attribute, the plugin base class, its log and a real config
// file on disk.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public string GUID { get; }
		public string Name { get; }
		public string Version { get; }

		public BepInPlugin(string GUID, string Name, string Version)
		{
			this.GUID = GUID;
			this.Name = Name;
			this.Version = Version;
		}
	}

	public abstract class BaseUnityPlugin : MonoBehaviour
	{
		protected ManualLogSource Logger { get; }
		public ConfigFile Config { get; }

		protected BaseUnityPlugin()
		{
			BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>();
			Logger = new ManualLogSource(info.Name);
			Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
		}
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource
	{
		private readonly string sourceName;

		public ManualLogSource(string sourceName) => this.sourceName = sourceName;

		public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
	}
}

namespace BepInEx.Configuration
{
	public class ConfigFile
	{
		private readonly string path;
		// "Section.Key" to the text that the file held for it.
		private readonly Dictionary<string, string> stored = new();
		private readonly Dictionary<string, (string Section, string Key, string Description, Func<object> Value)> entries = new();

		public ConfigFile(string path)
		{
			this.path = path;
			string section = "";
			foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : [])
			{
				string[] pair = line.Split('=', 2);
				if (line.StartsWith('['))
					section = line.Trim().Trim('[', ']');
				else if (pair.Length == 2 && !line.StartsWith('#'))
					stored[section + "." + pair[0].Trim()] = pair[1].Trim();
			}
		}

		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
		{
			ConfigEntry<T> entry = new(this, defaultValue);
			if (stored.TryGetValue(section + "." + key, out string text))
			{
				try
				{
					entry.value = (T)(typeof(T).IsEnum ? Enum.Parse(typeof(T), text) : Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture));
				}
				catch (Exception e) when (e is FormatException or ArgumentException or OverflowException) { }
			}
			// Binding a key twice here makes a new entry from the file as first read and drops the
			// old one from saving, unlike BepInEx, which returns the entry already bound.
			entries[section + "." + key] = (section, key, description, () => entry.Value);
			Save();
			return entry;
		}

		internal void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, entries.Values.GroupBy(e => e.Section).SelectMany(section => section
				.SelectMany(e => new[] { "", "## " + e.Description, e.Key + " = " + Convert.ToString(e.Value(), CultureInfo.InvariantCulture) })
				.Prepend("[" + section.Key + "]")));
		}
	}

	public class ConfigEntry<T>
	{
		private readonly ConfigFile file;
		internal T value;

		internal ConfigEntry(ConfigFile file, T value)
		{
			this.file = file;
			this.value = value;
		}

		public T Value
		{
			get => value;
			set
			{
				this.value = value;
				file.Save();
			}
		}
	}
}
