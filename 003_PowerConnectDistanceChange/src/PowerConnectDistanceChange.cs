/*
 * Enlarges the power connection distance and coverage radius of item prefabs by per-item
 * multipliers from plugin config. Start parses the config into a static name-to-multiplier
 * dictionary and then applies the patches, so the dictionary is filled before the LoadStatic
 * prefix reads it.
 */
using System.Collections.Generic;
using System.Globalization;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;

namespace PowerConnectDistanceChange
{
	public class PowerConnectConfig
	{
		public float DistanceMagnification = 1.2f;
		public float RadiusMagnification = 1.2f;
	}

	[BepInPlugin("plugins.example.DPS.PowerConnectDistanceChange", "[戴森球计划] 供电范围修改 by 林木", "1.0.0")]
	public class PowerConnectChange : BaseUnityPlugin
	{
		public static bool IsOk = false;
		ConfigEntry<string> ChangeConfigEntry;
		static Dictionary<string, float> ChangeConfig;

		void Start()
		{
			ChangeConfig = new Dictionary<string, float>();
			Config.Bind<string>("config", "_null", "当前版本支持修改的道具 电力感应塔 无线输电塔 卫星配电站 风力涡轮机 火力发电厂 微型聚变发电站 太阳能板 蓄电器 蓄电器（满） 射线接收站 能量枢纽 人造恒星");
			ChangeConfigEntry = Config.Bind<string>("config", "ChangeConfig", "电力感应塔,1.5;无线输电塔,1.5", "增加的范围倍率 格式:道具名字,倍率;道具名字,倍率 可自行增加 间隔用的分号和逗号必须非英文符号");
			var entries = ChangeConfigEntry.Value.Split(';');
			for (int i = 0; i < entries.Length; i++)
			{
				var parts = entries[i].Split(',');
				// Entries are split on ';' then ','; one without exactly two parts is ignored, and
				// the invariant culture reads "1.5" as 1.5 on any locale.
				if (parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float multiplier))
				{
					// A repeated building name takes its last multiplier; an entry whose
					// multiplier is not a number is skipped.
					ChangeConfig[parts[0]] = multiplier;
					// Multipliers at or below 1 are stored as 1, e.g. 0.5 becomes 1.
					if (ChangeConfig[parts[0]] <= 1)
					{
						ChangeConfig[parts[0]] = 1;
					}
				}
			}
			Harmony.CreateAndPatchAll(typeof(PowerConnectChange));
		}

		[HarmonyPrefix]
		[HarmonyPatch(typeof(StorageComponent),"LoadStatic")]
		public static bool MyLoadStatic(StorageComponent __instance)
		{
			// Once any item with a power connection is seen the flag is set, so later calls skip
			// scaling instead of compounding it.
			if (!IsOk)
			{
				for (int i = 0; i < LDB.items.dataArray.Length; i++)
				{
					if (LDB.items.dataArray[i].prefabDesc != null && LDB.items.dataArray[i].prefabDesc.powerConnectDistance > 0)
					{
						IsOk = true;
						if (ChangeConfig.ContainsKey(LDB.items.dataArray[i].name))
						{
							LDB.items.dataArray[i].prefabDesc.powerConnectDistance *= ChangeConfig[LDB.items.dataArray[i].name];
							LDB.items.dataArray[i].prefabDesc.powerCoverRadius *= ChangeConfig[LDB.items.dataArray[i].name];
						}
					}
				}
			}
			// The original LoadStatic still runs.
			return true;
		}
	}
}
