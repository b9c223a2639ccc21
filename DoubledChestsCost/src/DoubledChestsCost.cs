/*
 * On Awake, hooks GameManager.ChestPriceMultiplier with
 * GameManagerPatch.ChestPriceMultiplier_Patch through Harmony, so the game's chest price
 * multiplier comes out doubled.
 */
using System.Reflection;
using BepInEx;
using HarmonyLib;
using BepInEx.Logging;

namespace DoubledChestsCost
{
  [BepInPlugin(pluginGuid, pluginName, pluginVersion)]
  public class DoubledChestsCost : BaseUnityPlugin
  {
    public const string pluginGuid = "fenritix.DoubledChestsCost";

    public const string pluginName = "Doubled Chests Cost";

    public const string pluginVersion = "1.0.0";
    public void Awake()
    {
      Logger.LogInfo("Loading Doubled Chests Cost");
      Harmony harmony = new Harmony(pluginGuid);
      MethodInfo origChestCost = AccessTools.Method(typeof(GameManager), "ChestPriceMultiplier");
      MethodInfo patchChestCost = AccessTools.Method(typeof(GameManagerPatch), "ChestPriceMultiplier_Patch");
      // The null fills the prefix slot, so the patch method runs after the original, as a postfix.
      harmony.Patch(origChestCost, null, new HarmonyMethod(patchChestCost));
    }
  }
}
