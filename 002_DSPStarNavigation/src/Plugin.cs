/*
 * Adds right-click pinning of stars on the star map through Harmony patches applied at Start. A
 * postfix on the space guide's init stores that instance, and a prefix on the star map's screen
 * click uses it to toggle the pin for the hovered star's id, so the guide must have initialized
 * before such a click arrives.
 */
using BepInEx;
using UnityEngine.EventSystems;
using HarmonyLib;

namespace DSPStarNavigation
{
    
    [BepInPlugin(GUID, NAME, VERSION)]
    [BepInProcess(GAME_PROCESS)]
    public class Plugin : BaseUnityPlugin
    {

        public const string GUID = "cn.talvomex.dsp.starnavigation"; 
        public const string NAME = "StarNavigation";
        public const string VERSION = "1.0";
        public const string GAME_VERSION = "0.6.15.5666";
        private const string GAME_PROCESS = "DSPGAME.exe";
        /// <summary>
        /// Shared between the two patch classes; stays null until the guide's init postfix runs.
        /// </summary>
        private static UISpaceGuide uiSpaceGuide;

        private void Start()
        {
            // 应用补丁
            new Harmony(Plugin.GUID).PatchAll();
        }

        // 获取UISpaceGuide
        [HarmonyPatch(typeof(UISpaceGuide), "_OnInit")]
        private class UiSpaceGuidePatch
        {
            private static void Postfix(UISpaceGuide __instance)
            {
                Plugin.uiSpaceGuide = __instance;
            }
        }

        // 右键点击切换导航到该恒星
        [HarmonyPatch(typeof(UIStarmap), "OnScreenClick")]
        private class NavigationPatch
        {
            private static void Prefix(UIStarmap __instance, ref BaseEventData evtData)
            {
                
                // Events that are not pointer events pass through unchanged.
                PointerEventData pointerEventData = evtData as PointerEventData;
                if (pointerEventData == null)
                    return;

                // 判断鼠标是否悬停在恒星上
                if (pointerEventData.button == PointerEventData.InputButton.Right && __instance.mouseHoverStar != null)
                {
                    // 右键的恒星ID索引
                    Plugin.uiSpaceGuide.ToggleStarPin(__instance.mouseHoverStar.star.id);
                    // Because evtData is passed by ref, the original OnScreenClick receives null
                    // in place of this right-click event.
                    evtData = null;
                }
            }
        }
    }
}
