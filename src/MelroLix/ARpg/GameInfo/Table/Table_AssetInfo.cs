/*
 * Describes one asset and its bundle dependencies; rows are read through SerializableTable and
 * registered with TableManager.AddAssetInfo. An "asset|flag" cell is split into the asset path and
 * isCompress, and only in that case does CheckResState update the resource state held by
 * ResmgrNative. The dependency text stays raw until DependenciesList is first read. That read
 * parses it into an ordered name list and a name-to-count map, which getDepRefCount then reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LocalVersion;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Config;

namespace MelroLix.ARpg.GameInfo.Table
{
[Serializable]
public class Table_AssetInfo:TableContent
{
	public string asset;
	public string assetBundle;
	public string _dependencies;
	public int isCompress = 0;
	private List<string> depsList = new List<string>();
	private Dictionary<string, int> dependenciesList = new Dictionary<string, int> ();
	
	/// <summary>
	/// Entries are comma-separated, as "name" or "name|count". count starts at 1 and is not reset
	/// per entry, so "a,b|2,c" gives a=1, b=2, c=2, and a count that fails to parse becomes 0. A
	/// repeated name overwrites its count but appears once in depsList, in first-seen order.
	/// </summary>
	public void SetDependencies(string str){
		dependenciesList.Clear ();
        depsList.Clear();
        string[] depsArr = str.Split(',');
		int count = 1;
		string[] arr;
		for (int i = 0; i < depsArr.Length; i ++)
        {
            if(string.IsNullOrEmpty(depsArr[i]))
            {
                continue;
            }
            arr = depsArr[i].Split('|');
			if(arr.Length > 1) int.TryParse (arr[1], out count);
			if(dependenciesList.ContainsKey (arr[0].ToString())){
				dependenciesList[arr[0].ToString()] = count;
			}else{
				dependenciesList.Add (arr[0].ToString(), count);
                depsList.Add(arr[0].ToString());
			}
		}
	}

	/// <summary>
	/// A local resource whose cached file exists is switched to the downloaded state. A downloaded
	/// resource whose file is missing falls back to remote. Other states, and paths with no
	/// ResInfo, are left alone.
	/// </summary>
	public void CheckResState(){
		if(ResmgrNative.Instance!=null)
		{
			string tempPath=ConstantConfig.PathSuff+asset;

			LocalVersion.ResInfo resInfo=ResmgrNative.Instance.GetResInfo(tempPath);
			if(resInfo!=null)
			{
				tempPath=Path.Combine(ResmgrNative.Instance.cachepath,resInfo.group+"/"+tempPath);

				bool isExit=File.Exists(tempPath);

				if(resInfo.state==ResState.ResState_UseLocal)
				{
					if(isExit)
					{
						resInfo.state=ResState.ResState_UseDownloaded;
					}
				}
				else if(resInfo.state==ResState.ResState_UseDownloaded)
				{
					if(!isExit)
					{
						resInfo.state=ResState.ResState_UseRemote;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Parses _dependencies on first access and then clears it, so later reads return the cached
	/// list; with no dependency text the list stays empty.
	/// </summary>
	public List<string> DependenciesList{ 
		get {
			if(!string.IsNullOrEmpty (_dependencies)) {
				if (dependenciesList == null || dependenciesList.Count == 0) {
					SetDependencies (_dependencies);
					_dependencies = null;
				}
			}
            return depsList;
		}
	}
	
	/// <summary>
	/// Names that are not in the map give 0.
	/// </summary>
	public int getDepRefCount(string key){
		if(dependenciesList.ContainsKey (key)) return dependenciesList[key];
		return 0;
	}
	/// <summary>
	/// 初始化key以及value的对应关系
	/// </summary>
	private static Dictionary<string,string> _keysList = new Dictionary<string, string>();
	private static Dictionary<int,string> _valuesList = new Dictionary<int, string>();
	public static void InitKeyValue()
	{
		_keysList.Add("asset","asset");
		_keysList.Add("assetBundle","assetBundle");
		_keysList.Add("dependencies","_dependencies");
	}
	public static bool LoadTable(string text, Action<object> callback)
	{
		if(!TableManager.ReaderPList(text, SerializableTable,callback))
			throw TableException.ErrorReader("Load File{0} Fail!!!",new object[] { "AssetInfo Read Error"});
		else
			return true;
    }
	public static void SerializableTable(string[] valuesList,string relationTable)
	{
		// Short rows with relation text are simply skipped, since this class keeps no relation
		// map.
		if(valuesList.Length <3)
		{
			if(!string.IsNullOrEmpty(relationTable))
			{
				return;
			}
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",new object[] {"AssetInfo Length Error",valuesList.Length,3});
		}
		if(_valuesList.Count == 0)
		{
			//初始化keys和values的对应表--检查对应字段解析是否有错
			InitKeyValue();
			SetValuesList(_valuesList,valuesList);
			return;
		}
		Table_AssetInfo data=new Table_AssetInfo();
		ReadValues(data,_valuesList,_keysList,valuesList);
        // "ui/main|1" sets asset to "ui/main" and isCompress to 1. A path without "|" keeps
        // isCompress at 0 and skips CheckResState.
        string[] resName = data.asset.Split('|');
        data.asset = resName[0];
        if (resName.Length > 1)
        {
            data.isCompress = int.Parse(resName[1]);
            data.CheckResState();
        }
		TableManager.AddAssetInfo(data);
	}
}
}
