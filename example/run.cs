// Does the host's part: wakes the plug-in, then a scene holding the two prefabs.
#:project ../src/WeHaveTheMeats.csproj
#:property PublishAot=false
using HarmonyLib;
using UnityEngine;
using WeHaveTheMeats;

// Runs the plug-in's non-public Awake by reflection on a fresh component, as the host would,
// before any scene wakes.
AccessTools.Method(typeof(Plugin), "Awake").Invoke(new GameObject("").AddComponent<Plugin>(), null);

var station = new GameObject("piece_cookingstation_iron");
var recipes = station.AddComponent<CookingStation>().m_conversion;
// Each argument reads from:to, split at the colon; an empty side becomes a null item, so "Coal:"
// gives a recipe from Coal to null.
foreach (var items in args.Select(a => a.Split(':').Select(n => n == "" ? null : new ItemDrop { name = n }).ToArray()))
    recipes.Add(new CookingStation.ItemConversion { m_from = items[0], m_to = items[1] });
var furnace = new GameObject("food_smelter");
var held = furnace.AddComponent<Smelter>().m_conversion;
AccessTools.Method(typeof(ZNetScene), "Awake").Invoke(new ZNetScene { m_prefabs = { station, furnace } }, null);

foreach (var c in held)
    Console.WriteLine($"{c.m_from.name} -> {c.m_to.name}");
