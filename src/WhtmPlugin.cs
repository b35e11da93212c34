/*
 * Copies cooking recipes from the iron cooking station prefab into the food smelter prefab once
 * the game's prefab scene starts. Awake registers a postfix on ZNetScene.Awake that finds both
 * prefabs by exact name and appends each conversion the smelter lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace WeHaveTheMeats
{
    [BepInPlugin("local.wehavethemeats", "WeHaveTheMeats", "1.0.0")]
    [BepInDependency("com.jotunn.jotunn", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("SampleAuthor.OdinArchitect", BepInDependency.DependencyFlags.SoftDependency)]
    public class Plugin : BaseUnityPlugin
    {
        // Exact names (fixed)
        internal const string TargetPrefab = "food_smelter";
        internal const string SourcePrefab = "piece_cookingstation_iron";

        private void Awake()
        {
            // PatchAll registers every HarmonyPatch class in this assembly, including the postfix
            // below.
            new Harmony("local.wehavethemeats").PatchAll();
        }
    }

    // Run after scene has loaded; also after most plugins (but we don't depend on that).
    [HarmonyPatch(typeof(ZNetScene), "Awake")]
    [HarmonyPriority(Priority.Last)]
    internal static class ZNetScene_Awake_Patch
    {
        private static void Postfix(ZNetScene __instance)
        {
            var all = new List<GameObject>(__instance.m_prefabs);

            // The named lookup can hold prefabs absent from m_prefabs; a null result just skips
            // this merge.
            var namedField = Traverse.Create(__instance).Field("m_namedPrefabs");
            var named = namedField.GetValue<Dictionary<int, GameObject>>();
            if (named != null)
            {
                foreach (var go in named.Values)
                    if (go && !all.Contains(go)) all.Add(go);
            }

            // Find the exact prefab objects by name match
            var sourceGo = all.FirstOrDefault(g => g && g.name == Plugin.SourcePrefab);
            var source   = sourceGo ? sourceGo.GetComponent<CookingStation>() : null;
            // Either prefab missing aborts with a warning, leaving the smelter unchanged.
            if (source == null)
            {
                Debug.LogWarning("[WeHaveTheMeats] 'piece_cookingstation_iron' not found. Nothing patched.");
                return;
            }

            var targetGo = all.FirstOrDefault(g => g && g.name == Plugin.TargetPrefab);
            var target   = targetGo ? targetGo.GetComponent<Smelter>() : null;
            if (target == null)
            {
                Debug.LogWarning("[WeHaveTheMeats] 'food_smelter' not found. Nothing patched.");
                return;
            }

            int added = 0;
            foreach (var conv in source.m_conversion)
            {
                // Conversions lacking either item are skipped.
                if (!conv.m_from || !conv.m_to) continue;

                // Matching is by input item name, so running again adds nothing, and a later
                // source entry with an already-added input is skipped.
                bool exists = target.m_conversion.Any(c =>
                    c.m_from && c.m_from.name == conv.m_from.name);

                if (!exists)
                {
                    target.m_conversion.Add(new Smelter.ItemConversion
                    {
                        m_from = conv.m_from, // reuse same ItemDrop refs is fine
                        m_to   = conv.m_to
                    });
                    added++;
                }
            }

            // A count of 0 means every usable recipe was already present.
            Debug.Log($"[WeHaveTheMeats] Added {added} recipe(s) to '{Plugin.TargetPrefab}'.");
        }
    }
}
