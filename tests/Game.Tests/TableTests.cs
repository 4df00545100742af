using System;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	public class TableTests
	{
		/// <summary>
		/// Runs frames as Main does (ZLib.Tick.Update delivers the table threads' results) until
		/// done holds or the frames run out; tick is what else the frame drives.
		/// </summary>
		private static void RunFrames(int frames, Func<bool> done, Action tick = null)
		{
			for (int i = 0; i < frames && !done(); i++)
			{
				Runtime.Frame();
				ZLib.Tick.Update();
				if (tick != null)
				{
					tick();
				}
				System.Threading.Thread.Sleep(5);
			}
		}

		[Fact]
		public void BuffTableRowsLandInTableManagerByKey()
		{
			// Columns in Table_BuffEffectContent.InitKeyValue's order; the start hands this text
			// to TableInitBuffEffectContent (resource type E_BUFF).
			string text =
				"flow_tips\tid\tbuff_icon\tbuff_type\tname\tdesc\ttarget_action\tsource_action\teffect_id\ttipsId\tis_invisibility\teffect_type\teffParam\r\n" +
				"\t501\t11\t1\t护盾\t挡伤害\thit\t\t\t7\t1\t2\t3,7,12\r\n" +
				"\t502\t12\t2\t中毒\t掉血\t\tcast\t66\t8\t1\t3\t4\r\n" +
				"飘字\t502\t13\t2\t剧毒\t掉更多血\t\tcast\t88\t8\tfalse\t3\t\r\n" +
				"\t599\t0\t0\tend\t\t\t\t\t0\t0\t0\t\n";
			TableManager.TableInitBuffEffectContent(text);
			RunFrames(2000, () => TableManager.GetBuffInfo(599) != null);

			// Fields out: an empty effect_id keeps the field's -1, an empty string cell gives "",
			// and the list column is split into its ints.
			Table_BuffEffectContent shield = TableManager.GetBuffInfo(501);
			Assert.Equal("护盾", shield.name);
			Assert.Equal(11, shield.buffIcon);
			Assert.Equal(-1, shield.effectId);
			Assert.Equal(string.Empty, shield.sourceAction);
			Assert.True(shield.is_invisibility);
			Assert.Equal(new[] { 3, 7, 12 }, shield.buffActionType);

			// The repeated id: the last row wins, and its empty last cell (before '\r') leaves
			// the list empty.
			Table_BuffEffectContent poison = TableManager.GetBuffInfo(502);
			Assert.Equal("剧毒", poison.name);
			Assert.Equal(88, poison.effectId);
			Assert.Equal("飘字", poison.flow_tips);
			Assert.False(poison.is_invisibility);
			Assert.Empty(poison.buffActionType);
		}

		/// <summary>
		/// The first cell of a shipped table file's last row.
		/// </summary>
		private static string LastKey(string url)
		{
			string[] lines = File.ReadAllText(Application.dataPath + "/Resources/Script/ResourcesXML" + url).Replace("\r", "").Trim('\n').Split('\n');
			return lines[lines.Length - 1].Split('\t')[0];
		}

		/// <summary>
		/// Whether the shipped table of this resource type has its last row in TableManager (the
		/// tables the start reads for itself).
		/// </summary>
		private static bool LastRowIn(Table_ResourceLocation location)
		{
			string key = LastKey(location.url);
			int id;
			int.TryParse(key, out id);
			switch ((T_RESINFO_TYPE)location.id)
			{
				case T_RESINFO_TYPE.E_WRONGTIP: return TableManager.GetTipMsg(id) != string.Empty;
				case T_RESINFO_TYPE.E_ITEM: return TableManager.GetItemContent(id) != null;
				case T_RESINFO_TYPE.E_TASK: return TableManager.GetTaskContent(id) != null;
				case T_RESINFO_TYPE.E_GAME_PARAM: return TableManager.GetGameParamsByKey(key) != null;
				case T_RESINFO_TYPE.E_MAP: return TableManager.GetMapConfigInfo(id) != null;
				case T_RESINFO_TYPE.E_ICON: return TableManager.GetIconInfoById(id) != null;
				case T_RESINFO_TYPE.E_NPCLIST: return TableManager.GetModelInfo(id) != null;
				case T_RESINFO_TYPE.E_MAPLIST: return TableManager.GetMapInfo(id) != null;
				case T_RESINFO_TYPE.E_SKILL: return TableManager.GetSkillContent(id) != null;
				case T_RESINFO_TYPE.E_DOUYI_MAKE: return TableManager.GetWindMakeContent(id) != null;
				case T_RESINFO_TYPE.E_DOUYI_SCROLLS: return TableManager.GetWingsscrollsContent(id) != null;
				case T_RESINFO_TYPE.E_DOUYI_PARAMS: return TableManager.GetWingsShow(id) != null;
				case T_RESINFO_TYPE.E_BEAUTY: return TableManager.GetAllBeauty().ContainsKey(id);
				case T_RESINFO_TYPE.E_BEAUTY_LV: return TableManager.GetBeautyLV(id) > 0;
				case T_RESINFO_TYPE.E_BEAUTY_INITMATE: return TableManager.GetBeautyInitMeat(id) != null;
				case T_RESINFO_TYPE.E_DOUHUN: return TableManager.GetSoulfightContent(id) != null;
				case T_RESINFO_TYPE.E_COLLECT: return TableManager.GetCollectConfig(id) != null;
				case T_RESINFO_TYPE.E_NPC: return TableManager.GetNpcConfig(id) != null;
				case T_RESINFO_TYPE.E_LoopTask: return TableManager.GetLoopTaskInfo(id) != null;
				case T_RESINFO_TYPE.E_INTENSIFY_CONSUME: return TableManager.GetIntensifyConsumeInfo(id - 1) != null;
				case T_RESINFO_TYPE.E_MONSTER: return TableManager.GetMonsterConfig(id) != null;
				case T_RESINFO_TYPE.E_UP_LEVEL: return TableManager.GetUpLevelInfoFromLevel(id) != null;
				case T_RESINFO_TYPE.E_BUFF: return TableManager.GetBuffInfo(id) != null;
			}
			// The other tables are read for the jobs: their runs show their rows.
			return true;
		}

		[Fact]
		public void StartReadsEveryShippedTableOnceIntoItsClass()
		{
			Runtime.Reset();
			Runtime.PersistentDataPath = Directory.CreateTempSubdirectory("coretab").FullName;
			new GameObject("Main").AddComponent<WWWObjectManager>();

			// As LoginHelper.step1 and GameThread do at start: the packaged file list, then the
			// resource location list and every table it names (and the loading texts).
			FileUnZipManager.GetIns().CheckResConfig();
			bool finished = false;
			GameInitialization init = new GameInitialization(() => finished = true, null);
			init.Create(null);
			LoadingWindowManager.GetInst().loadTxt();
			string[] shipped = File.ReadAllText(Application.dataPath + "/Resources/Script/ResourcesXML/gameres/resources_location.txt").Trim().Split('\n');
			Func<bool> loaded = () => finished && TableManager.GetTableResourceLocation.Count == shipped.Length - 1
				&& TableManager.GetLoadingTxtByLevel(0, true) != string.Empty
				&& System.Linq.Enumerable.All(TableManager.GetTableResourceLocation.Values, LastRowIn);
			RunFrames(2000, loaded, () => init.VTick(Time.deltaTime));
			// The last row of each listed file is in its class, so no file stopped its reader.
			Assert.True(finished);
			Assert.Equal(shipped.Length - 1, TableManager.GetTableResourceLocation.Count);
			foreach (Table_ResourceLocation location in TableManager.GetTableResourceLocation.Values)
			{
				Assert.True(LastRowIn(location), location.url + " not read");
			}
			Assert.Equal("xinshoucun", TableManager.GetMapInfo(1001).filename);

			// A drop during login sends GameThread back to initialization over the loaded
			// tables: none is read again (a second read takes the header line for a row and
			// doubles the list-backed tables).
			int itemId = int.Parse(LastKey("/gameres/item.txt"));
			Table_ItemContent item = TableManager.GetItemContent(itemId);
			Table_ModelInfo model = TableManager.GetModelInfo(0);
			Assert.NotNull(item);
			finished = false;
			init.Create(null);
			RunFrames(100, () => false, () => init.VTick(Time.deltaTime));
			Assert.True(finished);
			Assert.Same(item, TableManager.GetItemContent(itemId));
			Assert.Same(model, TableManager.GetModelInfo(0));
			Assert.Equal(shipped.Length - 1, TableManager.GetTableResourceLocation.Count);
		}
	}
}
