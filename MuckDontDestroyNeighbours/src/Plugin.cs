/*
 * Registers a BepInEx plugin that, once loaded, applies every Harmony patch declared in the Patch
 * class.
 */
using BepInEx;
using HarmonyLib;

namespace MuckDontDestroyNeighbours
{
    [BepInPlugin("me.dontdestroyneighbours", "Dont Destroy Neighbours", "1.0.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            new Harmony("me.dontdestroyneighbours").PatchAll(typeof(Patch));
        }
    }
}
