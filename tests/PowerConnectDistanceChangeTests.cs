/*
 * Checks PowerConnectChange, which scales the connect distance and cover radius of listed
 * buildings when StorageComponent.LoadStatic runs. The constructor writes a ChangeConfig list of
 * name,multiplier pairs separated by semicolons. It also resets the static IsOk flag, since static
 * state outlives each test instance. Test items start at distance 10 and radius 4, so a multiplier
 * m should show as (10m, 4m).
 */
using System.IO;
using PowerConnectDistanceChange;
using Xunit;

public class PowerConnectDistanceChangeTests
{
    const string Cfg = "BepInEx/config/plugins.example.DPS.PowerConnectDistanceChange.cfg";
    /// <summary>
    /// Each test gets fresh items, because scaling changes prefabDesc in place.
    /// </summary>
    readonly Item tower = Building("电力感应塔", 10), turbine = Building("风力涡轮机", 10), plant = Building("火力发电厂", 10);

    static Item Building(string name, float distance) => new() { name = name, prefabDesc = new Prefab { powerConnectDistance = distance, powerCoverRadius = 4 } };

    static (float, float) Range(Item item) => (item.prefabDesc.powerConnectDistance, item.prefabDesc.powerCoverRadius);

    public PowerConnectDistanceChangeTests()
    {
        Directory.CreateDirectory("BepInEx/config");
        File.WriteAllLines(Cfg, ["[config]", "ChangeConfig = 电力感应塔,2;风力涡轮机,0.5;火力发电厂"]);
        // Reset here so that one test's completed run does not carry over into the next.
        PowerConnectChange.IsOk = false;
    }

    [Fact]
    public void FirstStartWritesTheDefaultsAndScalesBothTowers()
    {
        // With no file, the defaults are written: both towers at 1.5, turning (10, 4) into (15,
        // 6).
        File.Delete(Cfg);
        Loader.Start<PowerConnectChange>();
        var lines = File.ReadAllLines(Cfg);
        Assert.Equal("[config]", lines[0]);
        Assert.Contains(lines, line => line.StartsWith("_null = 当前版本支持修改的道具"));
        Assert.Contains("ChangeConfig = 电力感应塔,1.5;无线输电塔,1.5", lines);
        var wireless = Building("无线输电塔", 10);
        LDB.items.dataArray = [tower, wireless];
        StorageComponent.LoadStatic();
        Assert.Equal((15f, 6f), Range(tower));
        Assert.Equal((15f, 6f), Range(wireless));
    }

    [Fact]
    public void LoadStaticScalesListedBuildingsOnce()
    {
        Loader.Start<PowerConnectChange>();
        // The first item has no prefabDesc and must be passed over. The second LoadStatic call
        // must leave the tower at (20, 8) rather than (40, 16).
        LDB.items.dataArray = [new Item { name = "铁矿" }, tower, turbine, plant];
        StorageComponent.LoadStatic();
        StorageComponent.LoadStatic();
        Assert.Equal((20f, 8f), Range(tower));
        Assert.Equal((10f, 4f), Range(turbine));
        Assert.Equal((10f, 4f), Range(plant));
    }

    [Fact]
    public void ARepeatedBuildingTakesItsLastMultiplierAndABadMultiplierIsSkipped()
    {
        // The tower is listed twice, and the last multiplier, 3, wins: (30, 12). The turbine's "x"
        // does not parse, so the turbine keeps (10, 4).
        File.WriteAllLines(Cfg, ["[config]", "ChangeConfig = 电力感应塔,2;风力涡轮机,x;电力感应塔,3"]);
        Loader.Start<PowerConnectChange>();
        LDB.items.dataArray = [tower, turbine];
        StorageComponent.LoadStatic();
        Assert.Equal((30f, 12f), Range(tower));
        Assert.Equal((10f, 4f), Range(turbine));
    }

    [Fact]
    public void LoadStaticBeforeItemDataChangesNothingAndIsRetried()
    {
        Loader.Start<PowerConnectChange>();
        var early = Building("电力感应塔", 0);
        // A distance of 0 makes the first LoadStatic change nothing, so the next call still scales
        // the real tower to (20, 8).
        LDB.items.dataArray = [early];
        StorageComponent.LoadStatic();
        Assert.Equal((0f, 4f), Range(early));
        LDB.items.dataArray = [tower];
        StorageComponent.LoadStatic();
        Assert.Equal((20f, 8f), Range(tower));
    }
}
