/*
 * Draws and updates floating UI bars above actors: name, HP fill, titles and icons, laid out per
 * actor tag such as hero, player, npc, mob and item. Bars live in the shared hbList held by
 * HealthWindowManager and are looked up by actor IndexID. Requests made while the manager's AObj
 * is null are queued in WaitList, and Init drains that queue. AddHealthBar takes a pooled or
 * freshly instantiated object for the tag, initializes it and styles it through SetBar, while
 * RemoveHealthBar and the OnRecycleItem event hand objects back to GOPool. Each VTick projects
 * every shown bar's HUD anchor through the main camera to place it on screen.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using UnityEngine;

public class HealthWindow : UIWindow
{
	/// <summary>
	/// Window data cast from the argument to Init; it supplies the anchor transform and the
	/// HealthType templates used when the pool has no free object.
	/// </summary>
	public HealthWindowData HealthData;

	/// <summary>
	/// Main camera, fetched lazily by UpdateHealthBarsPosi and kept once found.
	/// </summary>
	private Camera ca;

	public HealthWindow()
	{
	}

	/// <summary>
	/// Bars requested before this window existed sit in WaitList; each entry with a live pawn is
	/// built here, and the list is then cleared.
	/// </summary>
	public override void Init(Window data)
	{
		this.HealthData = (HealthWindowData)data;
		// base.Init runs after HealthData is assigned and before the queued bars are built,
		// because building a bar reads HealthData.
		base.Init();
		List<HealthWindowManager.PawnInfo> waitList = HealthWindowManager.GetInst().WaitList;
		for (int i = 0; i < waitList.Count; i++)
		{
			if (waitList[i].pawn != null)
			{
				this.AddHealthBar(waitList[i].pawn, waitList[i].tag, waitList[i].color, false);
			}
		}
		HealthWindowManager.GetInst().WaitList.Clear();
	}

	public override void AddListenerEvent()
	{
		base.AddListenerEvent();
		// Lets the manager hand a bar's object back through RecycleItem, which maps the bar's tag
		// to its pool key.
		HealthWindowManager.OnRecycleItem += new HealthWindowManager.RecycleItemDelegate(this.RecycleItem);
	}

	/// <summary>
	/// While the manager's AObj is null, the request is only queued and Init replays it later.
	/// Otherwise a bar is created only if no bar with the actor's IndexID is already in hbList
	/// (index -1), so a repeated call for the same actor adds nothing new.
	/// </summary>
	public void AddHealthBar(Actor p, string tag, Color fontColor = default(Color), bool isResetAdd = false)
	{
		if (HealthWindowManager.GetInst().AObj == null)
		{
			HealthWindowManager.PawnInfo pawnInfo = new HealthWindowManager.PawnInfo();
			pawnInfo.pawn = p;
			pawnInfo.tag = tag;
			pawnInfo.color = fontColor;
			HealthWindowManager.GetInst().WaitList.Add(pawnInfo);
		}
		else
		{
			if (p == null || p.ActorModule == null)
			{
				return;
			}
			HealthBar healthBar = new HealthBar();
			// The actor needs a root object and hbList must exist; if either is missing, no bar is
			// built, but the name colour check below still runs.
			if (p.ActorModule.goRoot != null && p.ActorModule.goRoot.root != null && HealthWindowManager.GetInst().hbList != null)
			{
				int item = HealthWindowManager.GetInst().hbList.GetItemIndexById(p.Data.IndexID);
				if (item.Equals(-1))
				{
					// Returns null for tags that have neither a free pooled object nor a template,
					// and then no bar is added.
					GameObject newObject = this.GetNewObject(tag);
					if (newObject != null)
					{
						Transform transform = this.HealthData.transform.FindChild("Anchor/Offset");
						healthBar.Initialize(p, newObject, fontColor, transform, tag);
						healthBar.FillRef();
						// Hides every entry of nameChildList except the last one, so only the
						// final child starts visible until SetBar and the layout methods switch
						// others on.
						for (int i = 0; i < healthBar.nameChildList.Count - 1; i++)
						{
							healthBar.nameChildList[i].gameObject.SetActive(false);
						}
						HealthWindowManager.GetInst().hbList.Add(healthBar);
						this.SetBar(healthBar, isResetAdd);
					}
				}
			}
			HealthWindowManager.GetInst().CheckNameColorInfo(p.Data.IndexID);
			// Hero and player bars get their name, gang label, douhun and title rows refreshed
			// once more after the bar has been added.
			if (healthBar.spriteTag != null && !string.Empty.Equals(healthBar.spriteTag))
			{
				if ("player".Equals(healthBar.spriteTag) || "hero".Equals(healthBar.spriteTag))
				{
					if (p != null && p.Data != null)
					{
						this.SetPlayerCorpsName(p.Data.IndexID, string.Empty, false);
					}
				}
			}
		}
	}

	public void RemoveHealthBar(int indexId)
	{
		// IDs of zero or below are logged and ignored.
		if (indexId <= 0)
		{
			Debug.LogError(indexId);
			return;
		}
		int itemIndexById = HealthWindowManager.GetInst().hbList.GetItemIndexById(indexId);
		if (itemIndexById != -1)
		{
			// The object goes back to the pool before the entry leaves hbList, so RecycleItem
			// still sees the bar's tag and indexID.
			this.RecycleItem(HealthWindowManager.GetInst().hbList[itemIndexById]);
			HealthWindowManager.GetInst().hbList.RemoveAt(itemIndexById);
		}
	}

	/// <summary>
	/// Styles one bar according to its tag and does nothing when the bar is missing its actor or
	/// object, or when CheckCanShowUI is false. It is called when a bar is added and again for
	/// every bar from InitBar each time the window opens.
	/// </summary>
	private void SetBar(HealthBar bar, bool isResetAdd = false)
	{
		if (bar == null || bar.sprite == null || bar.go == null)
		{
			return;
		}
		if (bar.CheckCanShowUI())
		{
			if (bar.spriteTag == "hero" || bar.spriteTag == "player")
			{
				if (bar.sprite == null || bar.sprite.Data == null)
				{
					return;
				}
				this.SetPlayerCorpsName(bar.sprite.Data.IndexID, bar.sprite.Data.Gangname, true);
				this.UpdateBlood(bar);
				// A slider colour stored for this IndexID is applied once and then removed, so it
				// is not applied again on a later SetBar.
				if (HealthWindowManager.GetInst().SliderColorInfo.Count > 0)
				{
					int num = -1;
					if (HealthWindowManager.GetInst().SliderColorInfo.TryGetValue(bar.sprite.Data.IndexID, out num))
					{
						HealthWindowManager.GetInst().SetPlayerSliderColor(num, bar.sprite.Data.IndexID);
						HealthWindowManager.GetInst().SliderColorInfo.Remove(bar.sprite.Data.IndexID);
					}
				}
				if (bar.spriteTag == "hero")
				{
					// The player's own bar takes the self colour and hides the friend and jiaZu
					// sprites, and its name label is moved to x 0 after the row layout runs.
					HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(bar.sprite.Data.IndexID, NameColorTypeEnum.NAME_COLOR_SELF, true, -1);
					bar.friendSpr.gameObject.SetActive(false);
					bar.jiaZuSpr.gameObject.SetActive(false);
					HealthWindowManager.GetInst().SetShaLuIcon(bar);
					this.SetNameRowPos2(bar);
					Vector3 localPosition = bar.nameLbl.transform.localPosition;
					bar.nameLbl.transform.localPosition = new Vector3(0f, localPosition.y, 0f);
				}
				if (bar.spriteTag == "player")
				{
					if (bar.gonghuiLbl != null)
					{
						// A GangID of -1 hides the gang label. Otherwise a gang name equal to the
						// player's own gives both this actor and the player the family colour and
						// adds one to ViewInFMNum, while any other gang copies the bar's name
						// colour onto the label.
						if (bar.sprite.Data.GangID != -1)
						{
							if (bar.sprite.Data.Gangname == ActorsManager.Instance.SelfPawn.Data.Gangname)
							{
								HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(bar.sprite.Data.IndexID, NameColorTypeEnum.NAME_COLOR_FAMILY, true, -1);
								HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(ActorsManager.Instance.SelfPawn.Data.IndexID, NameColorTypeEnum.NAME_COLOR_FAMILY, true, -1);
								ActorsManager.Instance.SelfPawn.Data.ViewInFMNum++;
							}
							else
							{
								bar.gonghuiLbl.color = bar.nameColor.GetColor();
							}
						}
						else
						{
							bar.gonghuiLbl.gameObject.SetActive(false);
						}
					}
					this.ResetNameRow(bar);
					// Team membership gives both this actor and the player the team colour.
					if (TeamManager.GetInstance().IsInTeamFromIndex(bar.sprite.Data.IndexID))
					{
						HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(bar.sprite.Data.IndexID, NameColorTypeEnum.NAME_COLOR_TEAM, true, -1);
						HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(ActorsManager.Instance.SelfPawn.Data.IndexID, NameColorTypeEnum.NAME_COLOR_TEAM, true, -1);
					}
					// With isResetAdd the bar takes the self colour; without it, an attackable
					// actor outside the player's gang and team takes the red colour.
					if (isResetAdd)
					{
						HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(bar.sprite.Data.IndexID, NameColorTypeEnum.NAME_COLOR_SELF, true, -1);
					}
					else if (ActorsManager.Instance.GetActorById(bar.sprite.Data.IndexID).CanBeAttaced(false))
					{
						if (bar.sprite.Data.Gangname != ActorsManager.Instance.SelfPawn.Data.Gangname && !TeamManager.GetInstance().IsInTeamFromIndex(bar.sprite.Data.IndexID))
						{
							HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(bar.sprite.Data.IndexID, NameColorTypeEnum.NAME_COLOR_RED, true, -1);
						}
					}
				}
			}
			else if (bar.spriteTag == "npc")
			{
				// Each NPC label is filled from the NPC table by ModelID and hidden when its field
				// is empty; the title text is wrapped in angle brackets, and with no table row
				// both the title and function labels are hidden.
				Table_NpcContent npcConfig = TableManager.GetNpcConfig(bar.sprite.Data.ModelID);
				if (npcConfig != null)
				{
					if (string.IsNullOrEmpty(npcConfig.name))
					{
						bar.nameLbl.gameObject.SetActive(false);
					}
					else
					{
						bar.nameLbl.gameObject.SetActive(true);
						bar.nameLbl.text = npcConfig.name;
					}
					if (string.IsNullOrEmpty(npcConfig.chenghao))
					{
						bar.chenghaoLbl.gameObject.SetActive(false);
					}
					else
					{
						bar.chenghaoLbl.gameObject.SetActive(true);
						bar.chenghaoLbl.text = string.Format("<{0}>", npcConfig.chenghao);
					}
					if (string.IsNullOrEmpty(npcConfig.functionName))
					{
						bar.funcLbl.gameObject.SetActive(false);
					}
					else
					{
						bar.funcLbl.gameObject.SetActive(true);
						bar.funcLbl.text = npcConfig.functionName;
					}
				}
				else
				{
					bar.chenghaoLbl.gameObject.SetActive(false);
					bar.funcLbl.gameObject.SetActive(false);
				}
				bar.typeLbl.gameObject.SetActive(false);
				// Repositions the label table and then centres it horizontally through
				// RefreshTableOffset.
				this.RefreshNameTable(bar.mainTable, true);
			}
			else if (bar.spriteTag == "mob")
			{
				Table_MonsterInfo monsterConfig = TableManager.GetMonsterConfig(bar.sprite.Data.ModelID);
				int firstCamp = monsterConfig.firstCamp;
				// Camps 0, 1 and 2 each pick a slider colour; any other camp leaves the slider
				// colour as it was.
				switch (firstCamp)
				{
				case 0:
					HealthWindowManager.GetInst().SetPlayerSliderColor(9951, bar);
					break;
				case 1:
					HealthWindowManager.GetInst().SetPlayerSliderColor(9953, bar);
					break;
				case 2:
					HealthWindowManager.GetInst().SetPlayerSliderColor(9952, bar);
					break;
				}
				this.UpdateBlood(bar);
				// Mob bars start hidden; UpdateHealthBarsPosi switches them on once CheckCanShowUI
				// is true.
				bar.go.SetActive(false);
			}
			else if (bar.spriteTag == "item")
			{
				Table_ItemContent itemContent = TableManager.GetItemContent(bar.sprite.Data.ModelID);
				if (itemContent == null)
				{
					return;
				}
				// Quality grade is clamped to at most 6 before the colour lookup, so a grade of 8
				// is coloured as 6.
				if (itemContent.grade > 6)
				{
					itemContent.grade = 6;
				}
				string colorByQuality = ColorManager.getColorByQuality(itemContent.grade);
				// The colour string from ColorManager is placed directly in front of the item's
				// name in the label text.
				bar.nameLbl.text = string.Format("{0}{1}", colorByQuality, bar.sprite.Data.Name);
			}
		}
	}

	/// <summary>
	/// Refreshes the ShaLu and jiaZu icons, then sets the friend icon from friendType: a value of 1
	/// or 2 passes through, and any other value gives 0.
	/// </summary>
	public void ResetNameRow(HealthBar bar)
	{
		HealthWindowManager.GetInst().SetShaLuIcon(bar);
		HealthWindowManager.GetInst().SetJiaZuIcon(bar);
		// Looping over a copy of the keys means changes to friendType during the loop cannot break
		// the enumeration.
		List<int> list = new List<int>(HealthWindowManager.GetInst().friendType.Keys);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == bar.sprite.ActorId)
			{
				if (HealthWindowManager.GetInst().friendType[bar.sprite.ActorId] == 1)
				{
					HealthWindowManager.GetInst().SetFriendIcon(bar.sprite.ActorId, 1);
				}
				else if (HealthWindowManager.GetInst().friendType[bar.sprite.ActorId] == 2)
				{
					HealthWindowManager.GetInst().SetFriendIcon(bar.sprite.ActorId, 2);
				}
				else
				{
					HealthWindowManager.GetInst().SetFriendIcon(bar.sprite.ActorId, 0);
				}
			}
		}
		this.SetNameRowPos2(bar);
	}

	/// <summary>
	/// Lays out the active children of the name row from the last one backwards. Example: with
	/// three active children and a last child 60 wide, the last goes to x 0 and the running offset
	/// becomes -30; the middle one goes to -50 and the offset becomes -50; the first one goes to
	/// -70.
	/// </summary>
	public void SetNameRowPos2(HealthBar bar)
	{
		// On the player's own bar the jiaZu and friend sprites are hidden before the layout, so
		// they take no place in the row.
		if (bar.sprite.Data.IndexID == PlayerGameInfo.GetInst().Data.IndexID)
		{
			bar.jiaZuSpr.gameObject.SetActive(false);
			bar.friendSpr.gameObject.SetActive(false);
		}
		List<Transform> nameChildList = bar.nameChildList;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < nameChildList.Count; i++)
		{
			if (nameChildList[i] != null && nameChildList[i].gameObject.activeSelf)
			{
				list.Add(nameChildList[i]);
			}
		}
		float num = 0f;
		for (int j = list.Count - 1; j >= 0; j--)
		{
			if (j == list.Count - 1)
			{
				num -= list[j].GetComponent<UIWidget>().width / 2;
				Vector3 localPosition = list[j].transform.localPosition;
				list[j].transform.localPosition = new Vector3(0f, localPosition.y, localPosition.z);
			}
			else
			{
				Vector3 localPosition2 = list[j].transform.localPosition;
				list[j].transform.localPosition = new Vector3(num - 20f, localPosition2.y, localPosition2.z);
				num -= 20f;
			}
		}
	}

	public void RefreshNameTable(UITable table, bool offset)
	{
		table.Reposition();
		if (offset)
		{
			this.RefreshTableOffset(table);
		}
	}

	private void RefreshTableOffset(UITable table)
	{
		if (table != null)
		{
			// Shifts the table left by half its measured width so that it is centred. Example: a
			// width of 200 puts it at x -100.
			Vector3 controlSize = HealthWindowManager.GetInst().GetControlSize(table.gameObject);
			table.transform.localPosition = new Vector3(-controlSize.x * 0.5f, table.transform.localPosition.y, table.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Restyles every bar in hbList that still has an actor and an object; Open calls this so that
	/// bars added while the window was closed pick up their current state.
	/// </summary>
	public void InitBar()
	{
		HealthBarList<HealthBar> hbList = HealthWindowManager.GetInst().hbList;
		for (int i = 0; i < hbList.Count; i++)
		{
			HealthBar healthBar = hbList[i];
			if (healthBar.sprite != null)
			{
				if (!(healthBar.go == null))
				{
					this.SetBar(healthBar, false);
				}
			}
		}
	}

	public HealthBar GetHealthBar(int indexID)
	{
		return HealthWindowManager.GetInst().hbList.GetItemById(indexID);
	}

	/// <summary>
	/// Maps the bar's tag to its pool key; an unknown tag leaves the key empty, and then nothing is
	/// recycled and the hurt list is left alone. Hero objects are returned with manualCrossScene
	/// set, unlike all other tags.
	/// </summary>
	private void RecycleItem(HealthBar h)
	{
		if (h == null || h.go == null)
		{
			return;
		}
		string text = string.Empty;
		bool manualCrossScene = false;
		string spriteTag = h.spriteTag;
		switch (spriteTag)
		{
		case "flag":
			text = "health_flag";
			break;
		case "pet":
			text = "health_pet";
			break;
		case "mob":
			text = "health_mob";
			break;
		case "npc":
			text = "health_npc";
			break;
		case "hero":
			text = "health_hero";
			manualCrossScene = true;
			break;
		case "item":
			text = "health_item";
			break;
		case "collect":
			text = "health_collect";
			break;
		case "mechanism":
			text = "health_mechanism";
			break;
		case "player":
			text = "health_player";
			break;
		}
		if (!string.IsNullOrEmpty(text))
		{
			HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
			// Before the object goes back to the pool, the bar's actor is taken out of the
			// player's hurt-actor list.
			if (selfPawn != null && selfPawn.IsInHurtActorList(h.indexID))
			{
				selfPawn.RemoveHurtActorList(h.indexID);
			}
			GOPool.Instance.RecycleItem(text, h.go, manualCrossScene);
		}
	}

	/// <summary>
	/// Takes a free pooled object for the tag. When there is none, it clones a template from
	/// HealthType: hero and player share slot 0, mob uses 1, npc 2 and item 5. Flag, pet, collect
	/// and mechanism have no template, so with an empty pool they return null.
	/// </summary>
	private GameObject GetNewObject(string tag)
	{
		PoolItem poolItem = null;
		string spriteTag = tag;
		switch (spriteTag)
		{
		case "flag":
			poolItem = GOPool.Instance.GetFreeItem("health_flag");
			break;
		case "pet":
			poolItem = GOPool.Instance.GetFreeItem("health_pet");
			break;
		case "mob":
			poolItem = GOPool.Instance.GetFreeItem("health_mob");
			break;
		case "npc":
			poolItem = GOPool.Instance.GetFreeItem("health_npc");
			break;
		case "hero":
			poolItem = GOPool.Instance.GetFreeItem("health_hero");
			break;
		case "item":
			poolItem = GOPool.Instance.GetFreeItem("health_item");
			break;
		case "collect":
			poolItem = GOPool.Instance.GetFreeItem("health_collect");
			break;
		case "mechanism":
			poolItem = GOPool.Instance.GetFreeItem("health_mechanism");
			break;
		case "player":
			poolItem = GOPool.Instance.GetFreeItem("health_player");
			break;
		}
		if (poolItem == null)
		{
			GameObject original = null;
			spriteTag = tag;
			switch (spriteTag)
			{
			case "mob":
				original = this.HealthData.HealthType[1];
				break;
			case "npc":
				original = this.HealthData.HealthType[2];
				break;
			case "hero":
				original = this.HealthData.HealthType[0];
				break;
			case "item":
				original = this.HealthData.HealthType[5];
				break;
			case "player":
				original = this.HealthData.HealthType[0];
				break;
			}
			if (original != null)
			{
				original = (UnityEngine.Object.Instantiate(original) as GameObject);
			}
			return original;
		}
		return poolItem.gb;
	}

	/// <summary>
	/// Looks the bar up by IndexID and fills its name, gang label, douhun row and title row from
	/// the actor's data, then restacks them through ResetPlayerAttributePos.
	/// </summary>
	public void SetPlayerCorpsName(int index, string corpsName, bool show = false)
	{
		HealthBar healthBar = this.GetHealthBar(index);
		if (healthBar == null || healthBar.sprite == null || healthBar.sprite.Data == null)
		{
			return;
		}
		healthBar.nameLbl.text = healthBar.sprite.Data.Name;
		if (string.IsNullOrEmpty(healthBar.sprite.Data.Gangname))
		{
			healthBar.partyLabel.gameObject.SetActive(false);
		}
		else
		{
			healthBar.partyLabel.gameObject.SetActive(true);
			healthBar.partyLabel.text = string.Format("<{0}>", healthBar.sprite.Data.Gangname);
		}
		// A DouHun of zero or less hides the whole douhun group, which is the parent of
		// douhunTable; otherwise the star and realm sprites come from the douhun tables.
		if (healthBar.sprite.Data.DouHun <= 0)
		{
			healthBar.douhunTable.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			healthBar.douhunTable.transform.parent.gameObject.SetActive(true);
			healthBar.douhunStarSpr.spriteName = this.GetDouHunStarLevelSptName(healthBar.sprite.Data.DouHun, healthBar.sprite.Data.IndexID == PlayerGameInfo.GetInst().Data.IndexID);
			healthBar.douhunRealmSpr.spriteName = this.GetDouHunRealmSptName(healthBar.sprite.Data.DouHun, healthBar.douhunBgSpr, healthBar.sprite.Data.IndexID == PlayerGameInfo.GetInst().Data.IndexID);
			healthBar.douhunRealmSpr.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
			if (healthBar.douhunRealmSpr.spriteName == "大斗师")
			{
				healthBar.douhunRealmSpr.GetComponent<UIWidget>().SetDimensions(122, 30);
			}
			else
			{
				healthBar.douhunRealmSpr.GetComponent<UIWidget>().SetDimensions(122, 30);
			}
		}
		// Only the first entry of ShowChengHao is shown; an ID of zero or less, or a table row
		// whose show_title is 0, hides both the title label and the picture.
		if (healthBar.sprite.Data.ShowChengHao.Count > 0)
		{
			healthBar.chenghaoLbl.gameObject.SetActive(true);
			if (healthBar.sprite.Data.ShowChengHao[0] <= 0)
			{
				healthBar.chenghaoLbl.gameObject.SetActive(false);
				healthBar.chengHaoPic.gameObject.SetActive(false);
			}
			else
			{
				Table_ChengHaoInfo chengHaoInfo = TableManager.GetChengHaoInfo(healthBar.sprite.Data.ShowChengHao[0]);
				if (chengHaoInfo != null && chengHaoInfo.show_title == 0)
				{
					healthBar.chenghaoLbl.gameObject.SetActive(false);
					healthBar.chengHaoPic.gameObject.SetActive(false);
				}
				else
				{
					healthBar.chenghaoLbl.text = string.Format("{0}", ChengHaoWindowManager.GetChengHaoColor(chengHaoInfo, healthBar.chenghaoLbl.gameObject, healthBar.chengHaoPic, ResourcesReferenceTypeEnum.Health));
				}
			}
		}
		else
		{
			healthBar.chenghaoLbl.gameObject.SetActive(false);
			healthBar.chengHaoPic.gameObject.SetActive(false);
		}
		this.ResetPlayerAttributePos(healthBar);
	}

	/// <summary>
	/// Stacks the active rows upwards 26 units apart, starting at the first row's y, in this order:
	/// name, party, douhun, title label, title picture. Example: with the name at y 10 and only the
	/// party and douhun rows also active, they land at 36 and 62 with z set to 0.
	/// </summary>
	public void ResetPlayerAttributePos(HealthBar bar)
	{
		if (bar == null)
		{
			return;
		}
		List<GameObject> list = new List<GameObject>();
		if (bar.nameLbl != null && bar.nameLbl.gameObject.activeSelf)
		{
			list.Add(bar.nameLbl.gameObject);
		}
		if (bar.partyLabel != null && bar.partyLabel.gameObject.activeSelf)
		{
			list.Add(bar.partyLabel.gameObject);
		}
		if (bar.douhunTable != null && bar.douhunTable.transform.parent.gameObject.activeSelf)
		{
			list.Add(bar.douhunTable.transform.parent.gameObject);
		}
		if (bar.chenghaoLbl != null && bar.chenghaoLbl.gameObject.activeSelf)
		{
			list.Add(bar.chenghaoLbl.gameObject);
		}
		if (bar.chengHaoPic != null && bar.chengHaoPic.transform.gameObject.activeSelf)
		{
			list.Add(bar.chengHaoPic.transform.gameObject);
		}
		if (list.Count > 0)
		{
			float num = list[0].transform.localPosition.y;
			Vector3 vector = Vector3.zero;
			for (int i = 1; i < list.Count; i++)
			{
				if (list[i].activeSelf)
				{
					num += 26f;
					vector = list[i].transform.localPosition;
					list[i].transform.localPosition = new Vector3(vector.x, num, 0f);
				}
			}
			// After the stacking, the name row is laid out again, and a visible bar's object is
			// switched off and straight back on so that it stays visible after the layout change.
			this.SetNameRowPos2(bar);
			if (bar != null && bar.go != null && bar.go.gameObject.activeSelf)
			{
				bar.go.gameObject.SetActive(false);
				bar.go.gameObject.SetActive(true);
			}
		}
	}

	private string GetDouHunStarLevelSptName(int douHunRealm, bool isHero)
	{
		Table_SoulFightContent soulfightContentByNodeId = TableManager.GetSoulfightContentByNodeId(douHunRealm);
		if (soulfightContentByNodeId == null)
		{
			return string.Empty;
		}
		// The star count uses the orderNum of the realm node found by this node ID, while the
		// realm name below uses the content's own orderNum.
		int orderNum = soulfightContentByNodeId.GetRealmNodeByNodeId(douHunRealm).orderNum;
		if (isHero && DouHunWindowManager.GetInst().ShowNextInfo())
		{
			// On the hero's own bar, when ShowNextInfo is true, the star count comes from the next
			// node instead of the current one. Only orderNum 1 to 9 map to a sprite; anything else
			// gives an empty name.
			orderNum = DouHunWindowManager.GetInst().GetNextNodeLevelInfo().orderNum;
		}
		if (orderNum == 1)
		{
			return "一星";
		}
		if (orderNum == 2)
		{
			return "二星";
		}
		if (orderNum == 3)
		{
			return "三星";
		}
		if (orderNum == 4)
		{
			return "四星";
		}
		if (orderNum == 5)
		{
			return "五星";
		}
		if (orderNum == 6)
		{
			return "六星";
		}
		if (orderNum == 7)
		{
			return "七星";
		}
		if (orderNum == 8)
		{
			return "八星";
		}
		if (orderNum != 9)
		{
			return string.Empty;
		}
		return "九星";
	}

	private string GetDouHunRealmSptName(int douHunRealm, UISprite bgSpt, bool isHero)
	{
		Table_SoulFightContent soulfightContentByNodeId = TableManager.GetSoulfightContentByNodeId(douHunRealm);
		if (soulfightContentByNodeId == null)
		{
			return string.Empty;
		}
		int num = soulfightContentByNodeId.orderNum;
		if (isHero && DouHunWindowManager.GetInst().ShowNextInfo())
		{
			num++;
		}
		// The background sprite is switched on here first; realms 1 to 3 hide it again, and higher
		// realms choose one of three background sprites in groups of three.
		bgSpt.gameObject.SetActive(true);
		// The realm index wraps every 12. Example: 13 gives 1, and 12 gives 0, which shares the
		// last entry. On the hero's own bar, when ShowNextInfo is true, the next realm is shown
		// instead.
		switch (num % 12)
		{
		case 1:
			bgSpt.gameObject.SetActive(false);
			return "斗者";
		case 2:
			bgSpt.gameObject.SetActive(false);
			return "斗师";
		case 3:
			bgSpt.gameObject.SetActive(false);
			return "大斗师";
		case 4:
			bgSpt.spriteName = "斗魂称号底纹_1";
			return "斗灵";
		case 5:
			bgSpt.spriteName = "斗魂称号底纹_1";
			return "斗王";
		case 6:
			bgSpt.spriteName = "斗魂称号底纹_1";
			return "斗皇";
		case 7:
			bgSpt.spriteName = "斗魂称号底纹_2";
			return "斗宗";
		case 8:
			bgSpt.spriteName = "斗魂称号底纹_2";
			return "斗尊";
		case 9:
			bgSpt.spriteName = "斗魂称号底纹_2";
			return "斗圣";
		case 10:
			bgSpt.spriteName = "斗魂称号底纹_3";
			return "斗帝";
		case 11:
			bgSpt.spriteName = "斗魂称号底纹_3";
			return "斗神";
		case 0:
		case 12:
			bgSpt.spriteName = "斗魂称号底纹_3";
			return "斗仙";
		}
		return string.Empty;
	}

	/// <summary>
	/// Shows both HP sprites and sets the foreground fill to the actor's current HP divided by its
	/// max HP.
	/// </summary>
	public void UpdateBlood(HealthBar dp)
	{
		dp.hpBgSpr.gameObject.SetActive(true);
		dp.hpFgSpr.gameObject.SetActive(true);
		dp.hpFgSpr.fillAmount = dp.sprite.Data.CurrHP / dp.sprite.Data.MaxHP;
	}

	/// <summary>
	/// Runs every tick from VTick. It matches each bar's active state to CheckCanShowUI, and bars
	/// whose actor has lost its HUD transform are marked with bRemove instead of being moved.
	/// </summary>
	private void UpdateHealthBarsPosi()
	{
		if (this.ca == null)
		{
			this.ca = HealthWindowManager.GetInst().GetMainCamera();
		}
		if (this.ca == null)
		{
			return;
		}
		HealthBarList<HealthBar> hbList = HealthWindowManager.GetInst().hbList;
		for (int i = 0; i < hbList.Count; i++)
		{
			HealthBar healthBar = hbList[i];
			if (healthBar.sprite != null)
			{
				if (!(healthBar.go == null))
				{
					bool flag = healthBar.CheckCanShowUI();
					if (flag != healthBar.go.activeInHierarchy)
					{
						NGUITools.SetActive(healthBar.go, flag);
					}
					if (flag)
					{
						if (healthBar.sprite.ActorModule == null || healthBar.sprite.ActorModule.goRoot == null || healthBar.sprite.ActorModule.goRoot.hudTrm == null)
						{
							healthBar.bRemove = true;
						}
						else
						{
							if (healthBar.spriteTag == "hero" || healthBar.spriteTag == "player")
							{
								this.UpdateBlood(healthBar);
							}
							else if (healthBar.spriteTag == "mob")
							{
								// Mob bars have their label table hidden every tick, so only the
								// HP bar shows.
								NGUITools.SetActive(healthBar.mainTable.gameObject, false);
								this.UpdateBlood(healthBar);
							}
							Vector3 vector = this.ca.WorldToScreenPoint(healthBar.sprite.ActorModule.goRoot.hudTrm.position);
							// Screen y is shifted down by the screen height and then scaled by the
							// pixel size adjustment. Example: on a 720-pixel-high screen, a point
							// at y 600 becomes -120 before scaling.
							vector.y = -Screen.height + vector.y;
							vector *= HealthWindowManager.GetInst().GetPixelSizeAdjustment();
							// The projected depth is replaced by the bar's own depth, and the
							// transform is written only when the result differs from the last
							// value.
							vector.z = healthBar.depth;
							if (healthBar.lastScreenPosi != vector)
							{
								healthBar.cachedTrm.localPosition = vector;
								healthBar.lastScreenPosi = vector;
							}
							// While a bar cannot be shown, tempRep is reset to 5; after it becomes
							// showable again, its object is switched off and on once per tick for
							// the next five ticks.
							if (healthBar.tempRep > 0)
							{
								NGUITools.SetActive(healthBar.go, false);
								NGUITools.SetActive(healthBar.go, true);
								healthBar.tempRep--;
							}
						}
					}
					else
					{
						healthBar.tempRep = 5;
					}
				}
			}
		}
	}

	public override void Open(bool byuser)
	{
		base.Open(byuser);
		this.InitBar();
	}

	public override void VTick(float deltaTime)
	{
		base.VTick(deltaTime);
		this.UpdateHealthBarsPosi();
	}

	public override void Close(bool byuser)
	{
		base.Close(byuser);
	}
}
