/*
 * Checks PluginTest against a config file. The constructor writes a yiConfig section overriding
 * six values. Each test then starts the plug-in through Loader, calls one game method, and
 * compares the fields that method leaves with the file's values and the defaults. xUnit builds a
 * new instance for each test, so the file is rewritten every time, and the first test deletes it
 * so that only defaults are bound.
 */
using System;
using System.IO;
using Xunit;

public class PluginTestTests
{
    /// <summary>
    /// Relative to the working directory, like the path BaseUnityPlugin gives its ConfigFile.
    /// </summary>
    const string Cfg = "BepInEx/config/cn.yi.tesmod.cfg";

    public PluginTestTests()
    {
        Directory.CreateDirectory("BepInEx/config");
        // ConfigFile parses these with the invariant culture, so "2.5" reads as 2.5 on any
        // machine; keys not listed here fall back to their defaults.
        File.WriteAllLines(Cfg,
        [
            "[yiConfig]",
            "机器挖掘倍率（初始值:1f） = 2.5",
            "物流无人机携带量（初始值:25） = 50",
            "机器人能源（初始值:30000000.0） = 1.5",
            "机甲跳跃高度（初始值:32f） = 64",
            "机甲无人机数量（初始值:2） = 4",
            "戴森壳能量（初始值:300L） = 1200",
        ]);
    }

    [Fact]
    public void FirstStartWritesTheDefaultsAndLogs()
    {
        // With no file every Bind takes its default, and each Bind rewrites the file, so all
        // entries are present once Start returns.
        File.Delete(Cfg);
        var output = new StringWriter();
        // Captures console output so the plug-in's log line can be checked.
        Console.SetOut(output);
        Loader.Start<PluginTest.PluginTest>();
        var lines = File.ReadAllLines(Cfg);
        Assert.Equal("[yiConfig]", lines[0]);
        Assert.Contains("太阳帆的损失率（初始值:0.7f） = 0.7", lines);
        Assert.Contains("戴森壳能量（初始值:300L） = 300", lines);
        // Exactly one line may begin with four dashes.
        Assert.Single(lines, line => line.StartsWith("----"));
        Assert.Contains("DLL加载成功", output.ToString());
    }

    [Fact]
    public void HistoryImportTakesTheConfig()
    {
        Loader.Start<PluginTest.PluginTest>();
        var history = new GameHistoryData();
        history.Import();
        // Only 2.5 comes from the file; the other four values are defaults.
        Assert.Equal(new[] { 2.5f, 1f, 400f, 0.7f, 8f },
            new[] { history.miningCostRate, history.miningSpeedScale, history.solarSailLife, history.solarEnergyLossRate, history.logisticDroneSpeed });
        Assert.Equal(50, history.logisticDroneCarries);
    }

    [Fact]
    public void MechaImportTakesTheConfig()
    {
        Loader.Start<PluginTest.PluginTest>();
        var mecha = new Mecha();
        mecha.Import();
        // 1.5 comes from the file and replaces the default named in its key; the other three are
        // defaults.
        Assert.Equal(new[] { 1.5, 150000, 180000, 250000 }, new[] { mecha.coreEnergyCap, mecha.walkPower, mecha.miningPower, mecha.jumpEnergy });
        Assert.Equal(new[] { 1f, 1000f, 1000000f, 5f, 64f, 5f, 1f },
            new[] { mecha.miningSpeed, mecha.maxSailSpeed, mecha.maxWarpSpeed, mecha.walkSpeed, mecha.jumpSpeed, mecha.droneSpeed, mecha.replicateSpeed });
        Assert.Equal(4, mecha.droneCount);
    }

    [Fact]
    public void DysonSphereInitTakesTheConfig()
    {
        Loader.Start<PluginTest.PluginTest>();
        var sphere = new DysonSphere();
        sphere.Init();
        // Only the shell value, 1200, comes from the file.
        Assert.Equal(new[] { 400L, 1500, 1500, 1200 },
            new[] { sphere.energyGenPerSail, sphere.energyGenPerNode, sphere.energyGenPerFrame, sphere.energyGenPerShell });
    }
}
