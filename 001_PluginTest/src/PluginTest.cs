/*
 * Reads a set of tuning values from the plugin's BepInEx config file and writes them into game
 * objects each time the game loads or initializes them. Start binds every entry first and only
 * then applies the Harmony patches, so the postfixes never read an unbound, null entry. Harmony
 * runs each postfix right after its target method, so the config values replace whatever that
 * method had just set. Values are read only at those moments, so an edited config takes effect on
 * the next load, not while playing.
 */
using BepInEx;
using HarmonyLib;
using BepInEx.Configuration;
using UnityEngine;

namespace PluginTest
{
    /// <summary>
    /// The first argument is the plugin's unique id; BepInEx names the config file after it, so
    /// changing it starts a fresh config filled with defaults.
    /// </summary>
    [BepInPlugin("cn.yi.tesmod","[戴森球计划]综合MOD","1.0.1")]
    public class PluginTest : BaseUnityPlugin
    {
        //机器挖掘倍率
        private static ConfigEntry<float> 机器挖掘倍率;
        //机器挖掘速度
        private static ConfigEntry<float> 机器挖掘速度;
        //太阳帆的损失率
        private static ConfigEntry<float> 太阳帆的损失率;
        //太阳帆寿命
        private static ConfigEntry<float> 太阳帆寿命;
        //物流无人机出发速度
        private static ConfigEntry<float> 物流无人机速度;
        //物流无人机携带量
        private static ConfigEntry<int> 物流无人机携带量;
        //机器人行走消耗电量
        private static ConfigEntry<double> 机器人行走消耗电源;
        //机器人能源
        private static ConfigEntry<double> 机器人能源;
        //机器挖掘能力
        private static ConfigEntry<double> 机器挖掘能力;
        //机器人挖掘速度
        private static ConfigEntry<float> 机器人挖掘速度;
        //机甲最大航行速度
        private static ConfigEntry<float> 机甲最大航行速度;
        //机甲最大曲速航行速度
        private static ConfigEntry<float> 机甲最大曲速航行速度;
        //机甲行走速度
        private static ConfigEntry<float> 机甲行走速度;
        //机甲跳跃高度
        private static ConfigEntry<float> 机甲跳跃高度;
        //机甲跳跃能量消耗
        private static ConfigEntry<double> 机甲跳跃能量消耗;
        //机甲无人机数量
        private static ConfigEntry<int> 机甲无人机数量;
        //机甲无人机速度
        private static ConfigEntry<float> 机甲无人机速度;
        //机甲复制速度
        private static ConfigEntry<float> 机甲复制速度;
        //戴森球每帆能源
        private static ConfigEntry<long> 戴森球每帆能源;
        //戴森球每节点能源
        private static ConfigEntry<long> 戴森球每节点能源;
        //戴森球每帧的能源
        private static ConfigEntry<long> 戴森球每帧的能源;
        //戴森壳能量
        private static ConfigEntry<long> 戴森壳能量;

        /// <summary>
        /// Unity calls Start once for this component. Config belongs to the plugin instance while
        /// the postfixes are static, so the bound entries are kept in static fields where the
        /// patches can reach them.
        /// </summary>
        void Start()
        {


            //配置初始化开始
           Config.Bind("yiConfig", "每次设置好之后一定要存档，在读取存档才会生效！！！！！！", 1f, "1");
           // Bind returns the entry stored in the config file under this section and key, or
           // creates it with the given default when absent. The key text includes the default in
           // parentheses, so editing that text orphans any saved value and falls back to the
           // default.
           机器挖掘倍率 = Config.Bind("yiConfig", "机器挖掘倍率（初始值:1f）", 1f, "机器挖掘倍率");
           机器挖掘速度 = Config.Bind("yiConfig", "机器挖掘速度（初始值:1f）", 1f, "机器挖掘速度");
           太阳帆寿命 = Config.Bind("yiConfig", "太阳帆寿命（初始值:400f）", 400f, "太阳帆寿命");
            太阳帆的损失率 = Config.Bind("yiConfig", "太阳帆的损失率（初始值:0.7f）", 0.7f, "太阳帆的损失率");
           物流无人机速度 = Config.Bind("yiConfig", "物流无人机速度（初始值:8f）", 8f, "物流无人机速度");
           物流无人机携带量 = Config.Bind("yiConfig", "物流无人机携带量（初始值:25）", 25, "物流无人机携带量");

          // This line and the two like it below use the same section and key, so they map to a
          // single entry shown as a divider. Its value is never read.
          Config.Bind("yiConfig", "---------------------------------------------------------------", 0.0, "2");
           机器人行走消耗电源 = Config.Bind("yiConfig", "机器人行走消耗电源（初始值:150000.0）", 150000.0, "机器人行走消耗电源");
           机器人能源 = Config.Bind("yiConfig", "机器人能源（初始值:30000000.0）", 30000000.0, "机器人能源");
           机器挖掘能力 = Config.Bind("yiConfig", "机器挖掘能力（初始值:180000.0）", 180000.0, "机器挖掘能力");
           机器人挖掘速度 = Config.Bind("yiConfig", "机器人挖掘速度（初始值:1f）", 1f, "机器人挖掘速度");
           机甲最大航行速度 = Config.Bind("yiConfig", "机甲最大航行速度（初始值:1000f）", 1000f, "机甲最大航行速度");
           机甲最大曲速航行速度 = Config.Bind("yiConfig", "机甲最大曲速航行速度（初始值:1000000f）", 1000000f, "机甲最大曲速航行速度");
           机甲行走速度 = Config.Bind("yiConfig", "机甲行走速度（初始值:5f）", 5f, "机甲行走速度");
           机甲跳跃高度 = Config.Bind("yiConfig", "机甲跳跃高度（初始值:32f）", 32f, "机甲跳跃高度");
           机甲跳跃能量消耗 = Config.Bind("yiConfig", "机甲跳跃能量消耗（初始值:250000.0）", 250000.0, "机甲跳跃能量消耗");
           机甲无人机数量 = Config.Bind("yiConfig", "机甲无人机数量（初始值:2）", 2, "机甲无人机数量");
           机甲无人机速度 = Config.Bind("yiConfig", "机甲无人机速度（初始值:5f）", 5f, "机甲无人机速度");
           机甲复制速度 = Config.Bind("yiConfig", "机甲复制速度（初始值:1f）", 1f, "机甲复制速度");

           Config.Bind("yiConfig", "---------------------------------------------------------------", 0.0, "3");
           戴森球每帆能源 = Config.Bind("yiConfig", "戴森球每帆能源（初始值:400L）", 400L, "戴森球每帆能源");
           戴森球每节点能源 = Config.Bind("yiConfig", "戴森球每节点能源（初始值:1500L）", 1500L, "戴森球每节点能源");
           戴森球每帧的能源 = Config.Bind("yiConfig", "戴森球每帧的能源（初始值:1500L）", 1500L, "戴森球每帧的能源");
           戴森壳能量 = Config.Bind("yiConfig", "戴森壳能量（初始值:300L）", 300L, "戴森壳能量");

           Config.Bind("yiConfig", "---------------------------------------------------------------", 0.0, "4");
           //配置初始化结束

           Harmony.CreateAndPatchAll(typeof(PluginTest));
            //输出游戏日志
            Logger.LogInfo("DLL加载成功");

        }

        /// <summary>
        /// Harmony finds this method through its attributes, not its name, which is why the three
        /// overloads named Postfix can coexist. The parameter named __instance receives the object
        /// whose Import just ran.
        /// </summary>
        [HarmonyPostfix]
        [HarmonyPatch(typeof(GameHistoryData), "Import")]  //包含玩家存档的数据
        static void Postfix(GameHistoryData __instance)
        {
            Debug.Log("开始加载GameHistordata功能");
            // Every field is overwritten unconditionally, so the value read from the save is
            // discarded on each load. For example, with the mining speed entry set to 2,
            // miningSpeedScale becomes 2 whatever the save held.
            __instance.miningCostRate = 机器挖掘倍率.Value; //挖矿机的挖矿倍率
            __instance.miningSpeedScale = 机器挖掘速度.Value; //挖矿机的挖矿速度
            __instance.solarSailLife = 太阳帆寿命.Value; //太阳帆的寿命
            __instance.solarEnergyLossRate = 太阳帆的损失率.Value; //太阳帆的损失率
            __instance.logisticDroneSpeed = 物流无人机速度.Value; //物流机器人的出发速度
            __instance.logisticDroneCarries = 物流无人机携带量.Value; // 物流机器人的携带量
            Debug.Log("GameHistoryData加载成功");
        }

        [HarmonyPostfix]
        [HarmonyPatch(typeof(Mecha), "Import")]  //包含玩家机甲的数据
        static void Postfix(Mecha __instance)
        {
            Debug.Log("开始加载机mecha功能");
            // Entries are assigned to fields of matching type with no range check, so zero or
            // negative config values are written as given.
            __instance.coreEnergyCap = 机器人能源.Value;
            __instance.walkPower = 机器人行走消耗电源.Value;
            __instance.miningPower = 机器挖掘能力.Value;
            __instance.miningSpeed = 机器人挖掘速度.Value;
            __instance.maxSailSpeed = 机甲最大航行速度.Value;
            __instance.maxWarpSpeed = 机甲最大曲速航行速度.Value;
            __instance.walkSpeed = 机甲行走速度.Value;
            __instance.jumpSpeed = 机甲跳跃高度.Value;
            __instance.jumpEnergy = 机甲跳跃能量消耗.Value;
            __instance.droneCount = 机甲无人机数量.Value;
            __instance.droneSpeed = 机甲无人机速度.Value;
            __instance.replicateSpeed = 机甲复制速度.Value;

            Debug.Log("mecha加载成功");
        }

        [HarmonyPostfix]
        [HarmonyPatch(typeof(DysonSphere), "Init")]  //包含了戴森球的计划参数
        static void Postfix(DysonSphere __instance)
        {
            Debug.Log("开始加载DysonSphere功能");
            // This postfix hooks Init instead of Import, so the values are set whenever Init runs.
            // Anything the game assigns to these fields after Init is not overridden here.
            __instance.energyGenPerSail = 戴森球每帆能源.Value; //戴森球每帆的能源
            __instance.energyGenPerNode = 戴森球每节点能源.Value;//戴森球每节点的能源
            __instance.energyGenPerFrame = 戴森球每帧的能源.Value;//戴森球每帧的能源
            __instance.energyGenPerShell = 戴森壳能量.Value;//戴森壳的能源

            Debug.Log("DysonSphere加载成功");
        }

    }
}
