// Stand-in for the game (the host program, whose assemblies are not used here): the types, fields and
// methods that the plug-ins' patches name. Hooked methods are not inlined, so that the patches take.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;

public class GameHistoryData
{
    public float miningCostRate, miningSpeedScale, solarSailLife, solarEnergyLossRate, logisticDroneSpeed;
    public int logisticDroneCarries;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Import() { }
}

public class Mecha
{
    public double coreEnergyCap, walkPower, miningPower, jumpEnergy;
    public float miningSpeed, maxSailSpeed, maxWarpSpeed, walkSpeed, jumpSpeed, droneSpeed, replicateSpeed;
    public int droneCount;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Import() { }
}

public class DysonSphere
{
    public long energyGenPerSail, energyGenPerNode, energyGenPerFrame, energyGenPerShell;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Init() { }
}

public class UISpaceGuide
{
    public readonly List<int> pinnedStarIds = new();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void _OnInit() { }

    public void ToggleStarPin(int starId)
    {
        if (!pinnedStarIds.Remove(starId))
            pinnedStarIds.Add(starId);
    }
}

public class Star
{
    public int id;
}

public class StarmapStar
{
    public Star star;
}

public class UIStarmap
{
    public StarmapStar mouseHoverStar;
    public Star focusedStar;
    public BaseEventData lastEvent;

    /// <summary>The game's own click handling: a pointer click with a star hovered focuses that star.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnScreenClick(BaseEventData evtData)
    {
        if (evtData == null)
            return;
        lastEvent = evtData;
        if (evtData is PointerEventData && mouseHoverStar != null)
            focusedStar = mouseHoverStar.star;
    }
}

public class StorageComponent
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LoadStatic() { }
}

public class Prefab
{
    public float powerConnectDistance, powerCoverRadius;
}

public class Item
{
    public string name;
    public Prefab prefabDesc;
}

public class ItemSet
{
    public Item[] dataArray = [];
}

public static class LDB
{
    public static ItemSet items = new();
}
