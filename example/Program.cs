// Plays the mod loader's and the game's part: starts the three plug-ins, loads a save, then makes
// one starmap click per argument (R5: right-click with star 5 hovered, L3: left-click, R: no star).
using System;
using System.Reflection;
using UnityEngine.EventSystems;

// Each plug-in's private Start runs before any game method below, so its config is bound and its
// hooks are in place first.
foreach (var plugin in new object[] { new PluginTest.PluginTest(), new DSPStarNavigation.Plugin(), new PowerConnectDistanceChange.PowerConnectChange() })
    plugin.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);

// The table has to be filled before LoadStatic, which scales the listed power buildings; the last
// item has no prefabDesc and takes the null branch printed below.
LDB.items.dataArray =
[
    new Item { name = "电力感应塔", prefabDesc = new Prefab { powerConnectDistance = 10, powerCoverRadius = 5 } },
    new Item { name = "无线输电塔", prefabDesc = new Prefab { powerConnectDistance = 40, powerCoverRadius = 2 } },
    new Item { name = "风力涡轮机", prefabDesc = new Prefab { powerConnectDistance = 8, powerCoverRadius = 4 } },
    new Item { name = "铁矿" },
];
StorageComponent.LoadStatic();
var history = new GameHistoryData();
history.Import();
var mecha = new Mecha();
mecha.Import();
var sphere = new DysonSphere();
sphere.Init();
// Import and Init have empty bodies, so any non-zero field printed here was set by a plug-in.
foreach (var loaded in new object[] { history, mecha, sphere })
    foreach (var field in loaded.GetType().GetFields())
        Console.WriteLine($"{loaded.GetType().Name}.{field.Name} = {field.GetValue(loaded)}");
foreach (var item in LDB.items.dataArray)
    Console.WriteLine(item.prefabDesc == null ? $"{item.name}: no prefabDesc"
        : $"{item.name}: distance {item.prefabDesc.powerConnectDistance}, radius {item.prefabDesc.powerCoverRadius}");

var spaceGuide = new UISpaceGuide();
spaceGuide._OnInit();
var starmap = new UIStarmap();
foreach (var click in args)
{
    // "R5" hovers star 5 (the tail "5" is parsed), while "R" alone clears the hover; a non-numeric
    // tail makes int.Parse throw, and an empty argument fails at click[0].
    starmap.mouseHoverStar = click.Length > 1 ? new StarmapStar { star = new Star { id = int.Parse(click[1..]) } } : null;
    // Any first letter other than R counts as a left click.
    var button = click[0] == 'R' ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left;
    starmap.OnScreenClick(new PointerEventData { button = button });
}
// Pins land in the guide that _OnInit handed to the plug-in, so that call must come before the
// clicks.
Console.WriteLine($"pinned stars: {string.Join(", ", spaceGuide.pinnedStarIds)}");
// Set only by a click the game sees with a star hovered; null prints as empty.
Console.WriteLine($"focused star: {starmap.focusedStar?.id}");
