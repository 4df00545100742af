/*
 * Plain state for a cargo-run screen. It holds station ids and a name, value totals and limits,
 * three cargo lists and an expected reward. It also has insurance and refresh counters and five
 * separate bonus values. Every list and the reward object are created on construction.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo
{
	public class YunBiaoInfo
	{
		public int huoZhanId;

		public int huoZhanNPCId;

		public int huoZhanNPCNextId;

		public string huoZhanName = string.Empty;

		public int storeCargoValue;

		public int myCargoTotalValue;

		public int myCargoTotalLimit;

		public int tuoShowQualityValue;

		public int tuoShowQuality;

		public int tuoShowIcon;

		public int wenZhangItemId;

		/// <summary>
		/// The three lists share the YunBiaoCargoInfo shape but are separate instances, so changing
		/// one never affects the others.
		/// </summary>
		public List<YunBiaoCargoInfo> teChanInfoList = new List<YunBiaoCargoInfo>();

		public List<YunBiaoCargoInfo> storeCargoInfoList = new List<YunBiaoCargoInfo>();

		public List<YunBiaoCargoInfo> myCargoInfoList = new List<YunBiaoCargoInfo>();

		/// <summary>
		/// Created up front, so reward fields can be read before any data is filled in.
		/// </summary>
		public YunBiaoRewardInfo expectRewardInfo = new YunBiaoRewardInfo();

		public bool isBuyInsure;
		public int refreshRemainCount;
		public int refreshCount;

		public int yunBiaoHuiEnIconId;
		public int yunBiaoHuiEnBuffId;
		public int yunBiaoHuiEn1Value;
		public int yunBiaoHuiEn2Value;
		public int yunBiaoHuiEn3Value;
		public int yunBiaoHuiEn4Value;
		public int yunBiaoHuiEn5Value;
	}
}
