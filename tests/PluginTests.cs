/*
 * Checks that waking a scene copies cooking-station recipes into the food smelter's list. Each
 * test builds fresh prefabs while the plug-in wakes once, and Wake returns the captured log
 * followed by the furnace's recipes, so one string shows both.
 */
using System;
using System.IO;
using System.Linq;
using HarmonyLib;
using UnityEngine;
using WeHaveTheMeats;
using Xunit;

public class PluginTests
{
    private const string Copied = "Meat>Coal Neck>Coal Coal>Meat";
    private readonly GameObject m_station = new GameObject("piece_cookingstation_iron");
    private readonly GameObject m_furnace = new GameObject("food_smelter");

    static PluginTests()
    {
        // As the host loads it: once, since its patches stay for the process.
        AccessTools.Method(typeof(Plugin), "Awake").Invoke(new GameObject("").AddComponent<Plugin>(), null);
    }

    public PluginTests()
    {
        ItemDrop meat = new ItemDrop { name = "Meat" }, neck = new ItemDrop { name = "Neck" }, coal = new ItemDrop { name = "Coal" };
        var recipes = m_station.AddComponent<CookingStation>().m_conversion;
        // Of these five, only Neck>Coal and Coal>Meat are expected in the furnace; Meat>Neck and
        // both recipes with a null side are left out, though the furnace's own Meat is a separate
        // object.
        foreach (var (from, to) in new[] { (meat, neck), (neck, coal), (coal, null), (null, meat), (coal, meat) })
            recipes.Add(new CookingStation.ItemConversion { m_from = from, m_to = to });
        var own = new Smelter.ItemConversion { m_from = new ItemDrop { name = "Meat" }, m_to = coal };
        m_furnace.AddComponent<Smelter>().m_conversion.Add(own);
    }

    // Wakes the scene as the engine does; returns the log, then the furnace's recipes.
    private string Wake(ZNetScene scene)
    {
        var log = new StringWriter();
        // The stub Debug writes to the console, so the plug-in's messages land in log.
        Console.SetOut(log);
        AccessTools.Method(typeof(ZNetScene), "Awake").Invoke(scene, null);
        return log + string.Join(" ", m_furnace.GetComponent<Smelter>().m_conversion.Select(c => c.m_from.name + ">" + c.m_to.name));
    }

    [Fact]
    public void CopiesTheNewRecipesIntoTheFurnaceOnce()
    {
        var scene = new ZNetScene { m_prefabs = { m_station, m_furnace } };
        Assert.Equal("[WeHaveTheMeats] Added 2 recipe(s) to 'food_smelter'.\n" + Copied, Wake(scene));
        // A second wake of the same scene must add nothing and leave the list as it was.
        Assert.EndsWith("Added 0 recipe(s) to 'food_smelter'.\n" + Copied, Wake(scene));
    }

    [Fact]
    public void FindsThePrefabsWhereverTheSceneHoldsThem()
    {
        var alone = new ZNetScene { m_prefabs = { m_furnace } };
        Assert.EndsWith("not found. Nothing patched.\nMeat>Coal", Wake(alone));

        // A furnace only in m_namedPrefabs is found; a null prefab is passed over.
        var scene = new ZNetScene { m_prefabs = { null, m_station } };
        // Puts the furnace under key 1 in the private table, where the stub Awake never sees it,
        // while the station comes through m_prefabs.
        Traverse.Create(scene).Field("m_namedPrefabs").Method("Add", 1, m_furnace).GetValue();
        Assert.EndsWith(Copied, Wake(scene));
    }
}
