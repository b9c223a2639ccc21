using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using System.IO;
using System.Reflection;

namespace BetterStats
{
	[BepInPlugin(
		Main.GUID, Main.MODNAME, Main.VERSION
	)]
	public class Main: BaseUnityPlugin
	{
		public const string MODNAME = "BetterStats";
		public const string AUTHOR = "";
		public const string GUID = "com.dorlevio.betterstats";
		public const string VERSION = "1.1.0.0";
		
		// Our Logger shortcut and an logger object to print into the console.
		internal readonly ManualLogSource log;
		internal readonly Harmony harmony;
		internal readonly Assembly assembly;
		public readonly string modFolder;

		public Main()
		{
			this.log = this.Logger;
			this.harmony = new Harmony(GUID);
			this.assembly = Assembly.GetExecutingAssembly();
			// The folder holding this plugin's DLL, derived from where the executing assembly was
			// loaded.
			this.modFolder = Path.GetDirectoryName(this.assembly.Location);
		}

		public void Start()
		{
			// Applies every Harmony patch class in this assembly, such as the InventoryStats
			// postfix.
			this.harmony.PatchAll(this.assembly); // Patch all the patches from all the... patch files
		}
	}
}
