/*
 * Loads the model table into Table_ModelInfo objects and registers each with
 * TableManager.AddTableModelInfo. SerializableTable treats the first row of at least 23 cells,
 * arriving while _valuesList is empty, as the column mapping. Each later full row is filled by
 * ReadValues, has its file name normalised through strFileName, and has its soundconf text split
 * into SoundConfig entries. Short rows with relation text collect in _relationTable, which
 * LoadTable reads with ReadRealtionTable after ReaderPList invokes its completion callback.
 * jumpinfolist and weaponefflist grow only through addJumpList and addWeaponEffList, never in
 * SerializableTable.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_ModelInfo : TableContent//模型表数据描述
    {
        public string type;//角色  主角  怪物 NPC 宠物 坐骑 [  
        public string strName;//角色的名称 名称可重复 
        public string strCaption;//角色的头顶描述 建议0级职业 
        public int mID;//模型唯一标识 建议0级职业  
        public string lua;//角色模型脚本 建议全0级职业 
        public int mLife;//模型寿命 有的话 死了会在指定时间后删除 可为nil
        public string zeroequip; 
        public int eff_callcount;//角色神兵特效数量 建议0级职业
        public float eff_callgaptime; 
        public bool bCheckPf;//是否是可变部位角色 是true 否false 
        public float fHudRefY;//头顶参考高度 建议0级职业 
        public float fRefHeight = 2.0f;//选择圆圈所在的高度位置  
        public float fAskDis = 10.0f; 
        public string bones = string.Empty;
        public float fJumpSpeed = 10.0f;//跳跃速度 
        public float fJumpHeight = 10.0f;//跳跃高度
        public string bindweapon = string.Empty;
        public float fAniSpeed = 1.0f;//动作播放速度 可为nil 
        public string soundconf; 
        public float fScale = 1.0f;//模型缩放系数 
        public float fWingScale = 1.0f;//翅膀缩放系数
        public float fRiderScale = 1.0f;
        public List<SoundConfig> list_soundcof = new List<SoundConfig>(); //will be pasrse from soundconf.

        public int initSkill;
        public string initani = string.Empty;
        public bool bFourLeg;
        public string zhiye;
        public string equip;
        public string bindeff;
        public int defaultWeapon = 10;
        public int time_xiuxian = 20;

        public List<Table_JumpPartInfo> jumpinfolist = new List<Table_JumpPartInfo>();
        public string str_defaultWeapon;
        public List<Table_WeaponEff> weaponefflist = new List<Table_WeaponEff>();
        public int slopeangle;
        public string _filename;
        /// <summary>
        /// Assigning trims the text and replaces an empty result with defaultfilename, so "  "
        /// becomes the defaultfilename path. The value must not be null, since Trim is called on
        /// it.
        /// </summary>
        public string strFileName
        {
            get => _filename;
            set
            {
                _filename = value;
                _filename = _filename.Trim();
                if (_filename.Length == 0)
                {
                    _filename = defaultfilename;
                }
            }
        }
        /// <summary>
        /// Instance field initialisers run before any setter call, so this fallback is already set
        /// when strFileName is assigned.
        /// </summary>
        public string defaultfilename ="GameResources/System/defaultmodel.tresource";
        public string fitname = ".tresource";

        public string errmsg = "非常严重的错误";
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

        /// <summary>
        /// Appends without checking for duplicates. Nothing in SerializableTable fills
        /// jumpinfolist.
        /// </summary>
        public void addJumpList(Table_JumpPartInfo t)
        {
            jumpinfolist.Add(t);
        }

        /// <summary>
        /// Appends in call order, without checking for duplicates.
        /// </summary>
        public void addWeaponEffList(Table_WeaponEff value)
        {
            weaponefflist.Add(value);
        }

        /// <summary>
        /// The key "file" fills the raw _filename field rather than the strFileName property, which
        /// is why SerializableTable reassigns it afterwards. Fields such as type, lua, fHudRefY and
        /// bindweapon have no key here. A second call in the same process throws, since _keysList
        /// is not cleared and Dictionary.Add rejects repeated keys.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("id", "mID");
            _keysList.Add("caption", "strCaption");
            _keysList.Add("scale", "fScale");
            _keysList.Add("life", "mLife");
            _keysList.Add("riderscale", "fRiderScale");
            _keysList.Add("initSkill", "initSkill");
            _keysList.Add("time_xiuxian", "time_xiuxian");
            _keysList.Add("initani", "initani");
            _keysList.Add("wingscale", "fWingScale");
            _keysList.Add("equip", "equip");
            _keysList.Add("zeroequip", "zeroequip");
            _keysList.Add("defaultWeapon", "defaultWeapon");
            _keysList.Add("fJumpSpeed", "fJumpSpeed");
            _keysList.Add("fJumpHeight", "fJumpHeight");
            _keysList.Add("soundconf", "soundconf");
            _keysList.Add("name", "strName");
            _keysList.Add("file", "_filename");
            _keysList.Add("refHeight", "fRefHeight");
            _keysList.Add("AskDis", "fAskDis");
            _keysList.Add("zhiye", "zhiye");
            _keysList.Add("bones", "bones");
            _keysList.Add("speedscale", "fAniSpeed");
            _keysList.Add("slopeangle", "slopeangle");
        }
        
        public static bool LoadTable(string text, Action<object> call, Action mainLoadOver)
        {
            // Counts calls to relLoadOver. The closure shares this counter only among calls
            // belonging to this load.
            int i = 0;

            // call fires on the second call of relLoadOver and on every call after it. The first
            // call sets i to 1 and nothing happens; the second sets i to 2 and call(obj) runs. If
            // relLoadOver is called only once, call never fires.
            Action<object> relLoadOver = delegate (object obj) {
                i++;
                if (i >= 2)
                {
                    call.Invoke(obj);
                }
            };

            // mainLoadOver runs first, and then the collected _relationTable is read.
            Action<object> onLoadMainOver = delegate (object obj)
            {
                mainLoadOver.Invoke();
                ReadRealtionTable(_relationTable, relLoadOver);
            };

            if (false == TableManager.ReaderPList(text,
                SerializableTable, onLoadMainOver))
                throw TableException.ErrorReader("Load File{0} Fail!!!","Table_ModelInfo Read Error");
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row needs at least 23 cells, the number of keys in _keysList, to be treated as
            // data.
            if (valuesList.Length < 23)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", 
                        "Table_ModelInfo Length Error", 
                        valuesList.Length,
                        23);
                }
            }
            if(_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                var val = new Table_ModelInfo();
                ReadValues(val, _valuesList, _keysList, valuesList);
                // Passing the value back through the setter trims it and replaces an empty name
                // with defaultfilename. A null _filename would throw here.
                val.strFileName = val._filename;
                // soundconf must not be null here. An empty string leaves list_soundcof empty.
                if (val.soundconf.Length > 0)
                {
                    // Entries are split by '|', and each has the form
                    // "ani:delay:soundid:repeat:onlyme". For example, "run:0.5:12:2:1" gives ani
                    // "run", fdelay 0.5, soundid 12, frepeat 2 and onlyme 1. An entry with fewer
                    // than five parts is skipped, and so is the empty entry a trailing '|' leaves.
                    string[] strs = val.soundconf.Split('|');
                    foreach (string item in strs)
                    {
                        SoundConfig soundconfig = new SoundConfig();
                        string[] value = item.Split(':');
                        if (value.Length < 5)
                            continue;
                        soundconfig.ani = value[0];
                        soundconfig.fdelay = TTools.GetFloatFromString(value[1]);
                        soundconfig.soundid = TTools.GetIntFromString(value[2]);
                        soundconfig.frepeat = TTools.GetFloatFromString(value[3]);
                        soundconfig.onlyme = TTools.GetIntFromString(value[4]);
                        val.list_soundcof.Add(soundconfig);
                    }
                }

                // The object is registered after sound parsing, so the stored object already
                // carries list_soundcof.
                TableManager.AddTableModelInfo(val);

            }
            return;
        }
    }
}
