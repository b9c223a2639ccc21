// The host's part: what the game, Unity and BepInEx's chainloader do. It creates the game's objects,
// loads the plugins from its own folder and runs commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Each game object is also put into its class's static Instance, so plugins that reach the
	/// game through Instance see the same object the commands change; game and panel have no such
	/// field.
	/// </summary>
	public static readonly PlayerStatus player = PlayerStatus.Instance = new();
	public static readonly PowerupInventory powerups = PowerupInventory.Instance = new();
	public static readonly Hotbar hotbar = Hotbar.Instance = new();
	public static readonly GameManager game = new();
	public static readonly MoveCamera camera = MoveCamera.Instance = new();
	public static readonly CurrentSettings settings = CurrentSettings.Instance = new();
	public static readonly InventoryStats panel = new();
	private static readonly ConfigFile config = new(Path.Combine("BepInEx", "config", "example.cfg"));
	private static readonly List<BaseUnityPlugin> plugins;

	// The plugins are loaded before any command runs, as the chainloader loads them before the game starts.
	static Host() => plugins = Load();

	/// <summary>
	/// Hotbar keeps its current slot private, so it is read through Traverse; in the game's own
	/// handling the value runs from 0 to 6.
	/// </summary>
	public static int Slot => Traverse.Create(hotbar).Field<int>("currentActive").Value;

	public static void Main()
	{
		for (string line; (line = Console.ReadLine()) != null;)
			Console.WriteLine(Run(line));
	}

	// As BepInEx does: every assembly in this folder with a [BepInPlugin] class, created, then sent Awake, then Start.
	private static List<BaseUnityPlugin> Load()
	{
		List<BaseUnityPlugin> loaded = Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
			.SelectMany(dll => AccessTools.GetTypesFromAssembly(Assembly.LoadFrom(dll)))
			.Where(type => type.IsDefined(typeof(BepInPlugin)))
			.Select(type => (BaseUnityPlugin)Activator.CreateInstance(type)).ToList();
		Send(loaded, "Awake");
		Send(loaded, "Start");
		return loaded;
	}

	// Unity calls its messages by name, public or private.
	private static void Send(List<BaseUnityPlugin> to, string message)
	{
		foreach (BaseUnityPlugin plugin in to)
			plugin.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(plugin, null);
	}

	public static string Run(string line)
	{
		// An empty or blank line leaves no first word, so the switch gets null and falls to the
		// unknown-command reply.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.ElementAtOrDefault(1);
		switch (words.FirstOrDefault())
		{
			case "set":
				string[] name = arg.Split('.');
				// For "set PlayerStatus.maxHp 250", "PlayerStatus" is matched against the runtime
				// type name of each public static field of Host, and "250" is converted to that
				// field's own type, here int.
				Traverse field = Traverse.Create(typeof(Host).GetFields().Select(f => f.GetValue(null)).First(o => o.GetType().Name == name[0])).Field(name[1]);
				field.SetValue(Convert.ChangeType(words[2], field.GetValueType()));
				return $"{arg} = {field.GetValue()}";
			case "item":
				hotbar.currentItem = arg == "none" ? null : new InventoryItem { attackSpeed = float.Parse(arg) };
				return "holding " + arg;
			case "inventory":
				panel.UpdateStats();
				// Pairs each label line with the value line in the same place; with the game's own
				// panel and maxHp 100 this gives "HP: 100" and "Shield: 0".
				return string.Join("\n", panel.text.text.Split('\n').Zip(panel.numbersText.text.Split('\n'), (label, value) => $"{label}: {value}"));
			case "chest":
				return "chest price multiplier: " + game.ChestPriceMultiplier();
			case "break":
				// The middle piece is joined to both ends, so breaking it breaks all three unless
				// a plugin changes OnDestroy; the destroyed check stops the ends from breaking the
				// middle again.
				BuildDestruction[] row = [new(), new(), new()];
				row[1].connected.AddRange([row[0], row[2]]);
				row[1].OnDestroy();
				return string.Join(" ", row.Select(piece => piece.destroyed ? "destroyed" : "standing"));
			case "hold":
				// Held keys stay until released, while pressed buttons and scrolls last one frame
				// only, being cleared at the end of each frame.
				Input.heldKeys.Add(Enum.Parse<KeyCode>(arg));
				return "holding " + arg;
			case "release":
				Input.heldKeys.Remove(Enum.Parse<KeyCode>(arg));
				return "released " + arg;
			case "press":
				Input.buttonsDown.Add(arg);
				return "pressing " + arg;
			case "scroll":
				Input.mouseScrollDelta = new Vector2(0f, float.Parse(arg));
				return "scrolling " + arg;
			case "frame":
				// Plugins update before the game's own code in each frame, so both see that
				// frame's input; from slot 0 a scroll of 1 gives slot (0 + 7 - 1) % 7 = 6 in the
				// game's own handling.
				for (int i = int.Parse(arg ?? "1"); i > 0; i--)
				{
					Send(plugins, "Update");
					hotbar.Update();
					player.Stamina();
					Input.buttonsDown.Clear();
					Input.mouseScrollDelta = default;
				}
				return $"fov {camera.fov} slot {Slot} stamina {player.stamina}";
			case "unload":
				Send(plugins, "OnDestroy");
				return "unloaded";
			case "bind":
				// A fourth word that parses as a whole number binds an int, any other a float,
				// both into example.cfg.
				return $"{arg}.{words[2]} = " + (int.TryParse(words[3], out int whole)
					? config.BindMoreThanZero(arg, words[2], whole, "Bound by the bind command")
					: config.BindMoreThanZero(arg, words[2], float.Parse(words[3]), "Bound by the bind command"));
			default:
				return "unknown command: " + line;
		}
	}
}
