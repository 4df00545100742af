/*
 * Loads VIP level entries and expands two packed text columns into lists. Value lists shorter than
 * 13 that carry relation text are stored through SetRelationTable, and lists without it raise a
 * TableException. A full list that arrives while _valuesList is empty goes to SetValuesList. After
 * that, each full list is read into a new instance, its privilege and output-item strings are
 * parsed, and TableManager.AddVipInfo registers it under its level.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
	public class Table_VipModeContent : TableContent
	{
		public int level; // VIP等级
        public int exp;   // 所需VIP经验
        public int upgradeExp; // 升级经验
        public int giftId;     //  礼素包
        public List<int> priviledgeIdsList; // 特权Id列表
        public int gambling_time;
        public int showCost;
        public int giftCost;
		public int salegiftid;
		public string privilegeidsTemp;

        public string gamblingCriticalRate; // 摇奖翻倍几率
        public int mountSoulSummonTime;     //坐骑摇奖间隔
        public int moveMountCursorTime; //摇奖背景滚动速度
        public string outItemsTemp;
        public List<ItemInfo> outItems;

        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

		/// <summary>
		/// Keys are column names and values are field names, and the case often differs: showcost
		/// fills showCost, and privilegeids fills privilegeidsTemp, which SerializableTable splits
		/// after ReadValues.
		/// </summary>
		public static void InitKeyValue()
		{
            _keysList.Add("level", "level");
            _keysList.Add("exp", "exp");
            _keysList.Add("upgradeExp", "upgradeExp");
            _keysList.Add("giftId", "giftId");
			_keysList.Add("showcost", "showCost");
			_keysList.Add("giftcost", "giftCost");
			_keysList.Add("salegiftid", "salegiftid");
			_keysList.Add("privilegeids", "privilegeidsTemp");
			_keysList.Add("gamblingTime", "gambling_time");
            _keysList.Add("gamblingCriticalRate", "id"); //填表的时候没对齐
            _keysList.Add("mountSoulSummonTime","mountSoulSummonTime");
            _keysList.Add("moveMountCursorTime","moveMountCursorTime");
            _keysList.Add("outItems","outItemsTemp");

		}
		
		public static bool LoadTable(string text)
        {
			if (!TableManager.ReaderPList(text, SerializableTable))
			{
				throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_VipModeContent Read Error");
			}
			return true;
        }

		public static void SerializableTable(string[] valuesList,string relationTable)
		{
			if (valuesList.Length < 13)
			{
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_VipModeContent Length Error", valuesList.Length, 13);
                }

			}
			else
			{
			    // The Dictionary.Add calls in InitKeyValue would throw on a second run, so this
			    // branch must stay their only caller.
			    if (_valuesList.Count == 0)
			    {
			        InitKeyValue();
			        SetValuesList(_valuesList, valuesList);
			    }
			    else
			    {
					Table_VipModeContent _vipModeContent = new Table_VipModeContent();
                    ReadValues(_vipModeContent, _valuesList, _keysList, valuesList);
					// privilegeidsTemp holds ';'-separated 'id,flag' pairs, and only ids whose
					// flag is "1" are kept: '12,1;15,0;' yields [12], and the trailing empty
					// segment is skipped. A non-empty segment without a comma makes temps[1] throw
					// IndexOutOfRangeException.
					string[] str = _vipModeContent.privilegeidsTemp.Split(';');
					_vipModeContent.priviledgeIdsList = new List<int>();
					for(int i = 0; i < str.Length; ++i)
					{
						if (str[i] == string.Empty)
						{
							continue;
						}
						string[] temps = str[i].Split(',');
						if (temps[1] == "1")
						{
							_vipModeContent.priviledgeIdsList.Add(int.Parse(temps[0]));
						}
					}

                    // outItemsTemp holds ','-separated 'modelId:count' pairs, so '1001:2,1002:5'
                    // gives two ItemInfo entries. A segment without ':' (an empty one, for
                    // example) is skipped, and any parts after the second are ignored.
                    string[] items = _vipModeContent.outItemsTemp.Split(',');
                    _vipModeContent.outItems = new List<ItemInfo>();
                    for(int i = 0; i < items.Length; ++i)
                    {
                        string[] itemTemps = items[i].Split(':');
                        if(itemTemps.Length == 0 || itemTemps.Length == 1)
                        {
                            continue;
                        }
                        int modelId = int.Parse(itemTemps[0]);
                        ItemInfo info = new ItemInfo();
                        info.ModelID = modelId;
                        info.ItemNum = int.Parse(itemTemps[1]);
                        _vipModeContent.outItems.Add(info);
                    }


					
			        // Entries are keyed by the level column, so the level decides which entry a
			        // lookup returns.
			        TableManager.AddVipInfo(_vipModeContent.level, _vipModeContent);
			    }
			}
		}
	}
}
