/*
 * Rewrites the inventory stats panel after the game's own UpdateStats runs, reading values from
 * the player and powerup singletons and writing a label column and a matching number column.
 * Helper supplies the held item's attack speed.
 */
using HarmonyLib;
using System;
using UnityEngine;

namespace BetterStats.Patches
{
	[HarmonyPatch(typeof(InventoryStats), "UpdateStats")]
	public static class Patches
	{
		[HarmonyPostfix]
		private static void UpdateStatsPostfix(InventoryStats __instance)
		{
			int hp = PlayerStatus.Instance.maxHp;
			int shield = PlayerStatus.Instance.maxShield;
			double dr = Math.Round(PlayerStatus.Instance.GetArmorRatio() * 100f + PowerupInventory.Instance.GetDefenseMultiplier(), 2);
			double st = Math.Round(PowerupInventory.Instance.GetStrengthMultiplier(), 2);
			// The int cast truncates rather than rounds, so a crit chance of 0.257 shows as 25.
			float ch = (int) (PowerupInventory.Instance.GetCritChance() * 100f);
			// With item attackSpeed 2 and multiplier 1.25 this gives 1 / 2 / 1.25 = 0.4.
			float asp = (float) Math.Round(1f / Helper.GetAttackSpeed() / PowerupInventory.Instance.GetAttackSpeedMultiplier(), 2);
			double sp = Math.Round(PowerupInventory.Instance.GetSpeedMultiplier(), 2);
			int mh = __instance.FindMaxHit();
			double asm = Math.Round(PowerupInventory.Instance.GetAttackSpeedMultiplier(), 1);
			__instance.text.text = "HP\nShield\nDMG Reduction\nStrength\nCritical\nAttack Speed\nAttack Speed Mult\nSpeed\nMax Hit";
			// Index {8} comes before {6} so each number lines up with its label above.
			__instance.numbersText.text = string.Format("{0}\n{1}\n{2}%\n{3}x\n{4}%\n{5}s\n{8}x\n{6}x\n{7}", hp, shield, dr, st, ch, asp, sp, mh, asm);
		}
	}

	public static class Helper
	{
		public static float GetAttackSpeed()
		{
			InventoryItem invItem = Hotbar.Instance.currentItem;
			// No held item falls back to 1.
			if (invItem == null)
			{
				return 1f;
			}
			return invItem.attackSpeed;
		}
	}
}
