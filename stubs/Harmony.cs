// Adds HarmonyX's Harmony.CreateAndPatchAll(Type), which Lib.Harmony lacks, handing on to Lib.Harmony.
using System;

namespace HarmonyLib
{
    public static class HarmonyExtensions
    {
        extension(Harmony)
        {
            /// <summary>Applies every patch method of the class under a new Harmony id.</summary>
            public static Harmony CreateAndPatchAll(Type type)
            {
                var harmony = new Harmony(type.FullName);
                harmony.CreateClassProcessor(type).Patch();
                return harmony;
            }
        }
    }
}
