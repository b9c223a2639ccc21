/*
 * BepInEx plugin that patches PlayerStatus.Stamina so its drain, regen and jump-drain rates are
 * reset to fixed values before each call, and removes the patch on destroy.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace BetterRunning
{
    [BepInPlugin("me.examplemodder.betterRunning", "BetterRunning", "1.0.0.0")]
    public class MainClass : BaseUnityPlugin
    {
        public static MainClass instance;
        public ManualLogSource log;
        public Harmony harmony;

        void Awake()
        {
            if (MainClass.instance == null)
                MainClass.instance = this;
            else
                Object.Destroy(this);

            log = Logger;
            harmony = new Harmony("me.examplemodder.betterRunning");
            // Applies only StaminaPatch's prefix; UnpatchSelf in OnDestroy undoes it by this same
            // id.
            harmony.PatchAll(typeof(StaminaPatch));
            log.LogInfo("Better Running loaded");

        }

        private void OnDestroy()
        {
            harmony.UnpatchSelf();
        }

        private class StaminaPatch
        {
            /// <summary>
            /// Harmony binds triple-underscore parameters to the instance's private fields of those
            /// names.
            /// </summary>
            [HarmonyPatch(typeof(PlayerStatus), "Stamina")]
            [HarmonyPrefix]
            private static bool PrefixStamina(ref float ___staminaDrainRate, ref float ___staminaRegenRate, ref float ___jumpDrain)
            {
                ___staminaDrainRate = 6f;
                ___staminaRegenRate = 7.5f;
                ___jumpDrain = 5f;
                // True lets the original Stamina run afterwards with these values.
                return true;
            }
        }
    }
}
