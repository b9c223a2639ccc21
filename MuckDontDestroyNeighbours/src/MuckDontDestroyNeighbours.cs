using BepInEx;
using BepInEx.Configuration;

namespace BepInEx
{
    public static class ConfigExtensions
    {
        /// <summary>Binds a config value that must be a int greater than zero.
        /// If the value is too low (&lt;= 0), the default value will be set instead.</summary>
        /// <param name="config">The Config you are working with.</param>
        /// <param name="section">Section of the config file to bind to.</param>
        /// <param name="key">Name of the config value.</param>
        /// <param name="defaultValue">Default value to set it to if value in configfile is 0 or less.</param>
        /// <param name="description">Description of the config value.</param>
        /// <returns>The config's value.</returns>
        public static int BindMoreThanZero(this ConfigFile config, string section, string key, int defaultValue, string description)
        {
            ConfigEntry<int> t = config.Bind<int>(section, key, defaultValue, description);
            if (t.Value <= 0)
            {
                // Writing the default back to the entry replaces the bad value in the config file,
                // not just in memory.
                t.Value = defaultValue;
            }
            return t.Value;
        }

        /// <summary>Binds a config value that must be a float greater than zero.
        /// If the value is too low (&lt;= 0.0f), the default value will be set instead.</summary>
        /// <param name="config">The Config you are working with.</param>
        /// <param name="section">Section of the config file to bind to.</param>
        /// <param name="key">Name of the config value.</param>
        /// <param name="defaultValue">Default value to set it to if value in configfile is 0 or less.</param>
        /// <param name="description">Description of the config value.</param>
        /// <returns>The config's value.</returns>
        public static float BindMoreThanZero(this ConfigFile config, string section, string key, float defaultValue, string description)
        {
            ConfigEntry<float> t = config.Bind<float>(section, key, defaultValue, description);
            // Zero and negative values are both rejected, so a stored 0.0 falls back to the
            // default.
            if (t.Value <= 0.0f)
            {
                t.Value = defaultValue;
            }
            return t.Value;
        }
    }
}

namespace MuckDontDestroyNeighbours
{
    public class Patch
    {
        /// <summary>
        /// Harmony finds the target by its name string, so renaming the game method makes this
        /// patch fail to apply.
        /// </summary>
        [HarmonyLib.HarmonyPatch(typeof(BuildDestruction), "OnDestroy")]
        [HarmonyLib.HarmonyPrefix]
        public static bool OnDestroy(BuildDestruction __instance)
        {
            // Set by hand because the skipped original body no longer runs; the flag is still
            // marked on the piece being destroyed.
            __instance.destroyed = true;
            // Returning false skips the game's own OnDestroy body entirely, so whatever it would
            // have done to attached pieces never runs.
            return false;
        }
    }
}
