/*
 * Holds the postfix that doubles the chest price multiplier, so 1.5 becomes 3.0.
 */
using UnityEngine;
using BepInEx;
using HarmonyLib;
using BepInEx.Logging;

namespace DoubledChestsCost
{
  public class GameManagerPatch
  {
    [HarmonyPatch(typeof(GameManager), "ChestPriceMultiplier")]
    private static float ChestPriceMultiplier_Patch(float price)
    {
      return 2.0f * price;
    }
  }
}
