/*
 * A BepInEx plugin that, while a configurable key (default C) is held, eases the camera field of
 * view toward a scroll-adjusted target, and otherwise eases it back to the game's FOV setting,
 * pushing the result to MoveCamera each frame. A Harmony prefix stands in for Hotbar.Update:
 * buttons pick among seven slots and scrolling cycles them, but scroll is left to zoom while the
 * key is held. The patch reads the keybind through the static instance, so Awake must run first.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace IghtZoomah
{
    [BepInPlugin("me.welletro.ightzoomah", "Ight Zoomah", "1.1.0.0")]
    public class Main : BaseUnityPlugin
    {
        // Singleton instance of the plugin
        public static Main instance;
        public Harmony harmony;

        public ConfigEntry<KeyCode> keyBind;

        /// <summary>
        /// Zoom target in degrees; it persists between holds, so the last zoom level is kept.
        /// </summary>
        private float zoomValue;
        /// <summary>
        /// Starts at 0, so the first frames ease up from 0.
        /// </summary>
        private float zoom;

        private void Awake()
        {
            if (instance == null)
                instance = this;
            else
                Destroy(this);

            harmony = new Harmony("me.welletro.ightzoomah");
            harmony.PatchAll(typeof(HotbarPatch));

            keyBind = Config.Bind("General", "ZoomBind", KeyCode.C, "The keybind for zooming in");
            zoomValue = 30f;
        }

        private void Update()
        {
            if (Input.GetKey(keyBind.Value))
            {
                Zoom();
            }
            else
            {
                DeZoom();
            }

            if (MoveCamera.Instance)
                MoveCamera.Instance.UpdateFov(zoom);
        }

        private void DeZoom()
        {
            // Each frame closes 20% of the gap, e.g. 90 toward 30 gives 78, then 68.4.
            zoom = Mathf.Lerp(zoom, CurrentSettings.Instance.fov, 0.2f);
        }

        private void Zoom()
        {
            // Scrolling up lowers the FOV (zooms in), 10 degrees per unit of scroll, clamped to
            // 5–120.
            zoomValue = Mathf.Clamp(
                zoomValue - Input.mouseScrollDelta.y * 10f,
                5f,
                120f
            );

            zoom = Mathf.Lerp(zoom, zoomValue, 0.2f);
        }
    }

    class HotbarPatch
    {
        [HarmonyPatch(typeof(Hotbar), "Update")]
        [HarmonyPrefix]
        static bool UpdatePrefix(ref int ___currentActive)
        {
            // Buttons Hotbar1 to Hotbar7 map to slots 0 to 6.
            for (int i = 1; i < 8; i++)
            {
                if (Input.GetButtonDown("Hotbar" + i))
                {
                    ___currentActive = i - 1;
                    Hotbar.Instance.UpdateHotbar();
                }
            }

            if (Input.GetKey(Main.instance.keyBind.Value))
                return false;

            float scroll = Input.mouseScrollDelta.y;

            // Scrolling up selects the previous slot, wrapping from 0 to 6.
            if (scroll > 0.5f)
            {
                ___currentActive -= 1;
                if (___currentActive < 0)
                {
                    ___currentActive = 6;
                }

                Hotbar.Instance.UpdateHotbar();

                return false;
            }
            else if (scroll < -0.5f)
            {
                ___currentActive += 1;
                if (___currentActive > 6)
                {
                    ___currentActive = 0;
                }

                Hotbar.Instance.UpdateHotbar();

                return false;
            }

            return false;
        }
    }
}
