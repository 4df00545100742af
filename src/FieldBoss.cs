/*
 * Drives the field boss panel of the activity window: the constructor parses the "fieldboss" game
 * parameter into FieldBossSet entries keyed by position, Init hooks the click handlers, and
 * ShowFirstBossInfo selects the first boss object. Clicking a boss reads a key from its object
 * name, highlights it, enables the go button by player level and rebuilds the award table. The go
 * button closes the DiKuang window and sends the player's pawn on auto-movement to the stored boss
 * position.
 */
using System.Collections.Generic;
using MelroLix;
using MelroLix.ARpg.Game;
using UnityEngine;
using ZLib;

/// <summary>
/// One parsed config entry: level threshold, target map and position, display name and award item
/// ids.
/// </summary>
internal class FieldBossSet
{
	public int levelLimit;

	public int bossPosX;

	public int bossPosZ;

	public string mapName;

	public int mapId;

	public List<int> awardList = new List<int>();
}

public class FieldBoss
{
	private ActivityWindowData.FieldBoss fieldBoss;

	private Dictionary<int, FieldBossSet> fieldBossSet = new Dictionary<int, FieldBossSet>();

	private int curBossLevel;

	private GameObject curBossSelObj;

	private GameObject curSelectEff;

	public FieldBoss(ActivityWindowData.FieldBoss fieldBoss)
	{
		this.fieldBoss = fieldBoss;
		GetFieldSysSetInFor();
	}

	public void ShowFirstBossInfo()
	{
		FieldBossOnClick(fieldBoss.fourFieldBossObj[0]);
	}

	public void Init()
	{
		InitListen();
	}

	/// <summary>
	/// Each ';'-separated entry reads levelLimit,mapId,x,z,mapName:award_award; its key is its
	/// index plus one, so empty entries still use up a key, e.g. "A;;B" stores A under 1 and B
	/// under 3.
	/// </summary>
	private void GetFieldSysSetInFor()
	{
		string gameParamsByKey = MelroLix.ARpg.GameInfo.Table.TableManager.GetGameParamsByKey("fieldboss");
		string[] array = gameParamsByKey.Split(';');
		for (int i = 0; i < array.Length; i++)
		{
			if (!string.IsNullOrEmpty(array[i]))
			{
				string[] array2 = array[i].Split(':');
				string[] array3 = array2[0].Split(',');
				FieldBossSet fieldBossSet = new FieldBossSet();
				fieldBossSet.levelLimit = int.Parse(array3[0]);
				fieldBossSet.mapId = int.Parse(array3[1]);
				fieldBossSet.bossPosX = int.Parse(array3[2]);
				fieldBossSet.bossPosZ = int.Parse(array3[3]);
				fieldBossSet.mapName = array3[4];
				string[] array4 = array2[1].Split('_');
				for (int j = 0; j < array4.Length; j++)
				{
					fieldBossSet.awardList.Add(int.Parse(array4[j]));
				}
				this.fieldBossSet.Add(i + 1, fieldBossSet);
				fieldBossSet = null;
			}
		}
	}

	private void InitListen()
	{
		UIEventListener.Get(fieldBoss.goToBossBtn).onClick = GoToBossBtnOnClick;
		for (int i = 0; i < fieldBoss.fourFieldBossObj.Length; i++)
		{
			UIEventListener.Get(fieldBoss.fourFieldBossObj[i]).onClick = FieldBossOnClick;
		}
	}

	/// <summary>
	/// A boss object's name must start with its key before the first '_', e.g. "2_x" selects entry
	/// 2; clicking the current selection does nothing.
	/// </summary>
	private void FieldBossOnClick(GameObject go)
	{
		if (curBossSelObj != null && curBossSelObj == go)
		{
			return;
		}
		FieldBossSet value;
		if (curSelectEff != null)
		{
			curSelectEff.SetActive(false);
			curBossSelObj = go;
			curBossLevel = int.Parse(go.name.Split('_')[0]);
			curSelectEff = go.transform.FindChild("选中框").gameObject;
			curSelectEff.SetActive(true);
		}
		else
		{
			curBossSelObj = go;
			curBossLevel = int.Parse(go.name.Split('_')[0]);
			curSelectEff = go.transform.FindChild("选中框").gameObject;
			// On the first selection the highlight is turned on after a 0.05 second delay, and
			// only if the object still exists then.
			Tick.AddDelayCallback(delegate
			{
				if ((bool)curSelectEff)
				{
					curSelectEff.SetActive(true);
				}
			}, 0.05f);
		}
		if (fieldBossSet.TryGetValue(curBossLevel, out value))
		{
			// The go button is active when the player's level is at least levelLimit; otherwise
			// its grey copy is shown.
			if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data != null && (float)MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Level >= (float)value.levelLimit)
			{
				fieldBoss.goToBossBtn.SetActive(true);
				fieldBoss.goToBossBtnGray.SetActive(false);
			}
			else
			{
				fieldBoss.goToBossBtn.SetActive(false);
				fieldBoss.goToBossBtnGray.SetActive(true);
			}
			fieldBoss.recomLevel.text = $"[b0f5ff]{value.levelLimit}";
			fieldBoss.bossPos.text = $"[b0f5ff]{value.mapName}";
			SetBossAwardInfo(value.awardList);
		}
	}

	/// <summary>
	/// Clears the award table and adds one slot per award id, each shown with a count of 1.
	/// </summary>
	private void SetBossAwardInfo(List<int> listaward)
	{
		fieldBoss.awardTable.DestroyChildren();
		for (int i = 0; i < listaward.Count; i++)
		{
			GameObject gameObject = fieldBoss.awardTable.AddItemToTable(i.ToString());
			itemSprite component = gameObject.GetComponent<itemSprite>();
			MelroLix.ARpg.GameInfo.ItemInfo itemInfo = new MelroLix.ARpg.GameInfo.ItemInfo(listaward[i]);
			itemInfo.ItemNum = 1;
			component.SetItemInfo(itemInfo, showNum: true, showDrill: false, isFromPlayer: false);
		}
		fieldBoss.awardTable.Reposition();
	}

	/// <summary>
	/// Before any selection curBossLevel is 0, which no entry uses because keys start at 1, so the
	/// click does nothing; otherwise the DiKuang window closes before movement starts.
	/// </summary>
	private void GoToBossBtnOnClick(GameObject go)
	{
		FieldBossSet value;
		if (fieldBossSet.TryGetValue(curBossLevel, out value))
		{
			DiKuangWindowManager.GetInstance().OnClickClose();
			if (value != null)
			{
				ActorsManager.Instance.SelfPawn.AutoGoToPos(-1, value.bossPosX, value.bossPosZ, value.mapId, -1);
			}
		}
	}
}
