/*
 * Parses the server replies for the YunBiao feature. Each public Recevie method reads its payload
 * field by field from the inherited reader and writes the results into the yunBiaoInfo object
 * owned by YunBiaoWindowManager. It then opens, closes or refreshes the matching windows. A
 * successful 10039 sets REQ_START_YUNBIAO_FLAG, and the next 10033 reply consumes that flag
 * instead of opening or refreshing the store window. 10031 reads the current state and then,
 * through ReadYunBiaoReward, an optional reward block. Every field has to be read even when its
 * value is discarded, because a skipped read would shift all later fields of the message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net {
	public class NetYunBiaoBack : TNetBack {
		public NetYunBiaoBack () {
		}

		/// <summary>
		/// Each ID listed here has a public Recevie method with the same number, which the base
		/// constructor requires before it registers the ID.
		/// </summary>
		public override int[] RegistMsg () {
			return new int[] { 10031,10033,10047,10041, 10039,10045};
		}

		public void Recevie10045 () {
            // The byte and int are read only to consume the payload. The handler then closes the
            // reward window, drops the YunBiao task and redraws the small task panel with the
            // main-line task.
            ReadByte();
            ReadInt();
            YunBiaoRewardWindowManager.GetInstance().Close();
            PlayerGameInfo.GetInst().ClearYunBaoTask();
            MelroLix.ARpg.GameInfo.Table.Table_TaskContent task = PlayerGameInfo.GetInst().GetMainLineTask();
            MainWindowManager.GetInstance().ProcessSmallTaskPanel(task);
		}

		public void Recevie10039 () {
				// The next NPC id is present only on SUCCESS. On any other state nothing more is
				// read and no window changes.
				byte rState = ReadByte();
				if(rState == (byte)YUN_BIAO_RESULT.SUCCESS){
					//成功，进度设置下一个货栈
					YunBiaoWindowManager.GetInstance().yunBiaoInfo.huoZhanNPCNextId = ReadInt();
					// Setting this flag tells the following 10033 reply to clear it and leave the
					// store window alone, rather than reopening or refreshing it.
					YunBiaoWindowManager.GetInstance().REQ_START_YUNBIAO_FLAG = true;
					//开始寻路
					YunBiaoWindowManager.GetInstance().StartYunBiaoFindPath(YunBiaoWindowManager.GetInstance().yunBiaoInfo.huoZhanNPCNextId);
                    // An open DiKuang window is closed as well, passing true, whereas 10033 passes
                    // false when it opens the store.
                    if (DiKuangWindowManager.GetInstance().IsOpen)
                    {
                        //点击挖矿关闭按钮
                        DiKuangWindowManager.GetInstance().OnClickClose(true, null);
                    }
					YunBiaoWindowManager.GetInstance().Close();
				}
		}

		public void Recevie10041 () {
				byte rState = ReadByte();
				if(rState == (byte)YUN_BIAO_RESULT.SUCCESS){
					//成功
					YunBiaoWindowManager.GetInstance().yunBiaoInfo.isBuyInsure = true;
					YunBiaoMyCargoWindowManager.GetInstance().BuyInsureSuccess();
				}
			    // This is read after the branch, so the int is consumed whether or not the state
			    // was SUCCESS. Its value is not used.
			    ReadInt();
		}

		public void Recevie10047 () {
			// Each record is a type byte, two strings, a level byte, and two more strings, the
			// last holding item ids. When the count is zero or negative, the previous eventList is
			// kept and still shown by OpenEventUI below.
			int eventNum = ReadInt();
            if (eventNum > 0)
            {
                string strText = string.Empty;
                string zhaunYi = string.Empty;
                YunBiaoEventWindowManager.GetInstance().eventList.Clear();
                byte eventType = 0;
                string eventRole = string.Empty;
                string eventSex = string.Empty;
                string lineName = string.Empty;
                byte arriveLevelIsOver = 0; //到达等级不够
                for (int i = 0; i < eventNum; i++) {
                    eventType = ReadByte();
                    eventRole = ReadString();
                    eventSex = ReadString();
                    arriveLevelIsOver = ReadByte();
                    lineName = ReadString();
                    zhaunYi = ReadString();
                    // In every text, the arriveLevelIsOver byte fills the {2} slot and lineName
                    // fills {3}.
                    switch (eventType) { 
                        case (byte)YUNBIAO_EVENT_TYPE.NO_DROP_INSURE:
                            strText = string.Format(StringUtil.GetText("[b0f5ff]{0} {1}[-]在[3cadd2]【{2}】线{3}[-]抢劫了您的镖车。已投保，什么都没有掉落。"),eventRole,eventSex,arriveLevelIsOver,lineName);
                            break;
                        case (byte)YUNBIAO_EVENT_TYPE.NO_DROP:
                            strText = string.Format(StringUtil.GetText("[b0f5ff]{0} {1}[-]在[3cadd2]【{2}】线{3}[-]抢劫了您的镖车。什么都没有掉落。"), eventRole, eventSex,arriveLevelIsOver,lineName);
                            break;
                        case (byte)YUNBIAO_EVENT_TYPE.DROP_ITEM:
                            strText = string.Format(StringUtil.GetText("[b0f5ff]{0} {1}[-]在[3cadd2]【{2}】线{3}[-]抢劫了您的镖车。掉落"), eventRole,eventSex,arriveLevelIsOver,lineName); 
                            // zhaunYi holds comma-separated item ids. For example, "101,205" with
                            // both items in the table appends two colored names, each followed by
                            // a full-width comma, and the last comma is then swapped for a
                            // full-width full stop. Ids missing from the table are skipped, and
                            // int.Parse throws on a non-numeric entry.
                            if(zhaunYi != null && zhaunYi.Length > 0) {
                                string[] items= zhaunYi.Split(',');
                                for(int j =0; j < items.Length; j++) {
                                    MelroLix.ARpg.GameInfo.Table.Table_ItemContent item = MelroLix.ARpg.GameInfo.Table.TableManager.GetItemContent(int.Parse(items[j]));
                                    if(item != null) {
										strText += string.Format("{0}{1}，", item.GetItemColorBBCode(),item.name);
                                    }
                                }
                                if(strText.IndexOf("，") != -1) {
                                    strText = strText.Substring(0,strText.Length -1) + "。";
                                }
                            }
                            break;
                    }
                    YunBiaoEventWindowManager.GetInstance().eventList.Add(strText);
                }
                //弹出记录窗口
            }
            // The cargo window is closed before the event window opens. The event window opens
            // even when no records arrived.
            if(YunBiaoMyCargoWindowManager.GetInstance().IsOpen) {
                YunBiaoMyCargoWindowManager.GetInstance().Close();
            }
            YunBiaoEventWindowManager.GetInstance().OpenEventUI();
		}

		public void Recevie10031 () {
			// The first three ints go straight into yunBiaoInfo before the state byte decides how
			// much of the message follows.
			MelroLix.ARpg.GameInfo.YunBiaoInfo yunBiaoInfo = YunBiaoWindowManager.GetInstance().yunBiaoInfo;
			yunBiaoInfo.huoZhanId = ReadInt();
			yunBiaoInfo.huoZhanNPCId = ReadInt();
			yunBiaoInfo.huoZhanNPCNextId = ReadInt();
			byte rtState = ReadByte();
            YunBiaoWindowManager.GetInstance().currentYunBiaoSt = (YUN_BIAO_STATE)rtState;
			switch(rtState) {
			// NON carries no further fields and no reward block.
			case (byte)YUN_BIAO_STATE.NON:
				break;
			case (byte)YUN_BIAO_STATE.BEGIN:
				//剩余次数
				ReadByte();
				//刷新次数
				ReadByte();
				//刷新权限
				ReadByte();
				ReadYunBiaoReward(rtState);
				break;
			// OVER has the same layout as the default branch. After its reward block, it requests
			// store data through ReqStoreInfo.
			case (byte)YUN_BIAO_STATE.OVER:
				//剩余次数
				ReadByte();
				//刷新次数
				ReadByte();
				//已押运时间
				ReadInt();
				//投保情况
				yunBiaoInfo.isBuyInsure = ReadByte() == 1 ? true : false;
				// These three bytes are read and discarded so the reward block starts at the right
				// position.
				ReadByte();
				ReadByte();
				ReadByte();
				ReadYunBiaoReward(rtState);
				YunBiaoWindowManager.GetInstance().ReqStoreInfo();
				break;
			// Every state other than NON, BEGIN and OVER uses this layout.
			default:
				//剩余次数
				ReadByte();
				//刷新次数
				ReadByte();
				//已押运时间
				ReadInt();
				//投保情况
				yunBiaoInfo.isBuyInsure = ReadByte() == 1 ? true : false;
				//被劫情况，只会有四种状态： 0-100%劫走、1-18%劫走、2-30%劫走、3-无，即可得完整货物，剩余的情况，随机数，劫走了则弹回对应站点，货物对应打折后购买
				ReadByte();
				//押运过程被抢情况 0-启程，1-被抢，2-未被抢
				ReadByte();
				//正押运到达出发后第几个站的时间限制（0 - 没被抢，1 - 2站的时间限制）
				ReadByte();
				// 奖励信息
				ReadYunBiaoReward(rtState);
				// The insurance prompt appears only while the state is PROCESS, the player is not
				// insured and huoZhanId is 1.
				if(!yunBiaoInfo.isBuyInsure && yunBiaoInfo.huoZhanId == 1 && rtState == (byte)YUN_BIAO_STATE.PROCESS) {
					//弹出投保窗口
					YunBiaoWindowManager.GetInstance().TouBaoConfirm();
				}
				break;
			}	
			// When the activity is open, main UI button 16 is shown for every state except NON and
			// BEGIN. isOpenYunBiaoBtn records the same value even when the main window data is
			// null and the button cannot be set.
			if(YunBiaoWindowManager.GetInstance().yunBiaoActivityIsOpen) {
				bool tempState = false;
				if (rtState == (byte)YUN_BIAO_STATE.NON ||
					rtState == (byte)YUN_BIAO_STATE.BEGIN) {
					tempState = false;
				} else {
					tempState = true;
				}
				if(MainWindowManager.GetInstance().GetWindowData() != null) {
					MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[16].gameObject.SetActive(tempState);
				}
				MainWindowManager.GetInstance().isOpenYunBiaoBtn = tempState;
			}
		}

		/// <summary>
		/// Reads the reward block that ends the 10031 payload. A zero flag means nothing else
		/// follows. Any non-zero flag is followed by exp, diamond, douQi and gold ints, then a list
		/// of item id and count pairs, all marked bound. The block is always parsed in full to keep
		/// the stream aligned, but the built reward is shown only when rtState is COMPLETE and is
		/// dropped otherwise.
		/// </summary>
		private void ReadYunBiaoReward(byte rtState) {
			// 奖励信息
			byte hasRewardData = ReadByte();
			if(hasRewardData == 0) {	// 玩家未满足押镖体验，无奖励
				return;
			}
			MelroLix.ARpg.GameInfo.YunBiaoRewardInfo rewardInfo = new MelroLix.ARpg.GameInfo.YunBiaoRewardInfo();
			rewardInfo.exp = ReadInt();
			rewardInfo.diamondCount = ReadInt();
			rewardInfo.douQi = ReadInt();
			rewardInfo.goldCoins = ReadInt();
			int itemLen = ReadInt();
			if(itemLen > 0) {
				MelroLix.ARpg.GameInfo.ItemInfo itemInfo = null;
				for(int i = 0; i < itemLen; i++) {
					itemInfo = new MelroLix.ARpg.GameInfo.ItemInfo();
					itemInfo.ModelID = ReadInt();
					itemInfo.ItemNum = ReadInt();
					itemInfo.ItemIsBinding = true;
					rewardInfo.itemList.Add(itemInfo);
				}
			}
			if(rtState == (byte)YUN_BIAO_STATE.COMPLETE) {	// 镖车押运完成，弹框显示奖励
				YunBiaoRewardWindowManager.GetInstance().Open(rewardInfo);
			}
		}

		public void Recevie10033 () {
			MelroLix.ARpg.GameInfo.YunBiaoInfo yunBiaoInfo = YunBiaoWindowManager.GetInstance().yunBiaoInfo;
			//货栈Id
			yunBiaoInfo.huoZhanId = ReadInt();
			//货栈货线，如果不分货线，默认id为1
			if(yunBiaoInfo.huoZhanId <= 0) {
				Debug.LogError("货栈ID小于0");
				return;
			}
			//货栈名称
			yunBiaoInfo.huoZhanName = ReadString();
			//货栈NPC ID
			yunBiaoInfo.huoZhanNPCId = ReadInt();

			//#########  获取特产物信息  ###############
			int teChanCount = ReadInt();
			MelroLix.ARpg.GameInfo.YunBiaoCargoInfo cargoInfo = null;
			// Each cargo list is cleared only when its count is positive, so a count of zero keeps
			// the entries from the previous reply.
			if(teChanCount > 0) {
				yunBiaoInfo.teChanInfoList.Clear();
				for(int i = 0; i < teChanCount; i++) {
					cargoInfo = new MelroLix.ARpg.GameInfo.YunBiaoCargoInfo();
					cargoInfo.index = ReadInt();
					cargoInfo.itemId = ReadInt();
					cargoInfo.cargoType = ReadByte();
					cargoInfo.price = ReadInt();
					yunBiaoInfo.teChanInfoList.Add(cargoInfo);
				}
			}

			//#########  获取其他货物信息  ###############
			teChanCount = ReadInt();
			if(teChanCount > 0) {
				yunBiaoInfo.storeCargoInfoList.Clear();
				for(int i = 0; i < teChanCount; i++) {
					cargoInfo = new MelroLix.ARpg.GameInfo.YunBiaoCargoInfo();
					cargoInfo.index = ReadInt();
					cargoInfo.itemId = ReadInt();
					cargoInfo.cargoType = ReadByte();
					cargoInfo.vipLevel = ReadInt();
					cargoInfo.diamondCount = ReadInt();
					cargoInfo.price = ReadInt();
					yunBiaoInfo.storeCargoInfoList.Add(cargoInfo);
				}
			}

			//#########  获取玩家身上的货物信息  ###############
			//玩家身上的货物ID
			teChanCount = ReadInt();
			// Cargo carried by the player has no index field, only itemId, type and price.
			if(teChanCount > 0) {
				yunBiaoInfo.myCargoInfoList.Clear();
				for(int i = 0; i < teChanCount; i++) {
					cargoInfo = new MelroLix.ARpg.GameInfo.YunBiaoCargoInfo();
					cargoInfo.itemId = ReadInt();
                    cargoInfo.cargoType = ReadByte();
					cargoInfo.price = ReadInt();
					yunBiaoInfo.myCargoInfoList.Add(cargoInfo);
				}
			}

			//玩家所有可购买的货物总值
			yunBiaoInfo.storeCargoValue = ReadInt();
			//玩家身上的货物总值
			yunBiaoInfo.myCargoTotalValue = ReadInt();

			//增值保护等级
			yunBiaoInfo.tuoShowQualityValue = ReadInt();
			//托价等级
			yunBiaoInfo.tuoShowQuality = ReadInt();
			//托价图标
			yunBiaoInfo.tuoShowIcon = ReadInt();
			//雁缺人脉ID
			yunBiaoInfo.yunBiaoHuiEnIconId = ReadInt();
			//雁缺人脉BUFFID
			yunBiaoInfo.yunBiaoHuiEnBuffId = ReadInt();
			//文章ID
			yunBiaoInfo.wenZhangItemId = ReadInt();
            //挑战剩余次数
            yunBiaoInfo.refreshRemainCount = ReadInt();
            //挑战已刷新次数
            yunBiaoInfo.refreshCount = ReadInt();
			//人脉数值
			int arrLen = ReadInt();
			List<int> tempList = new List<int>();
			int everyValue = 0;
			// The first five values also go, by position, to yunBiaoHuiEn1Value through
			// yunBiaoHuiEn5Value. Values past the fifth only feed the limit calculation below.
			for(int i = 0; i < arrLen; i++) {
				everyValue = ReadInt();
				tempList.Add(everyValue);
				switch(i) {
					case 0:
					yunBiaoInfo.yunBiaoHuiEn1Value = everyValue;
					break;
					case 1:
					yunBiaoInfo.yunBiaoHuiEn2Value = everyValue;
					break;
					case 2:
					yunBiaoInfo.yunBiaoHuiEn3Value = everyValue;
					break;
					case 3:
					yunBiaoInfo.yunBiaoHuiEn4Value = everyValue;
					break;
					case 4:
					yunBiaoInfo.yunBiaoHuiEn5Value = everyValue;
					break;
				}
			}
			//计算货物总值上限 - 根据货值值来设置
			tempList.Sort();
			List<int> afterSortList = new List<int>();
			for(int i = 0; i < tempList.Count; i++) {
				if(i == 0) {
					afterSortList.Add(9999);
				} else {
				afterSortList.Add(tempList[i] - 1);
				}
			}
			tempList.Clear();
			// After the descending sort, the loop below keeps overwriting the limit, so the result
			// is the smallest threshold that is still at least myCargoTotalValue. With 9999, 299,
			// 199, a total of 150 gives 199, 250 gives 299 and 500 gives 9999. A total above every
			// threshold, or no values at all, leaves myCargoTotalLimit unchanged.
			afterSortList.Sort((int a, int b) => {
				return b.CompareTo(a);
			});
			for(int i = 0; i < afterSortList.Count; i++) {
				if(yunBiaoInfo.myCargoTotalValue <= afterSortList[i]) {
					yunBiaoInfo.myCargoTotalLimit = afterSortList[i];
				}
			}
			// 当响应是预期奖励信息时
			byte hasRewardData = ReadByte();
			// Unlike ReadYunBiaoReward, only a flag of exactly 1 means the expected reward
			// follows. The totals are overwritten, but itemList is cleared only when the new item
			// count is positive.
			if(hasRewardData == 1) {
				yunBiaoInfo.expectRewardInfo.exp = ReadInt();
				yunBiaoInfo.expectRewardInfo.diamondCount = ReadInt();
				yunBiaoInfo.expectRewardInfo.douQi = ReadInt();
				yunBiaoInfo.expectRewardInfo.goldCoins = ReadInt();
				int itemLen = ReadInt();
				if(itemLen > 0) {
					yunBiaoInfo.expectRewardInfo.itemList.Clear();
					MelroLix.ARpg.GameInfo.ItemInfo itemInfo = null;
					for(int i = 0; i < itemLen; i++) {
						itemInfo = new MelroLix.ARpg.GameInfo.ItemInfo();
						itemInfo.ModelID = ReadInt();
						itemInfo.ItemNum = ReadInt();
						itemInfo.ItemIsBinding = true;
						yunBiaoInfo.expectRewardInfo.itemList.Add(itemInfo);
					}
				}
			}

			// A set flag means this reply follows a successful 10039, so the flag is cleared and
			// no window changes. Otherwise an open store window is refreshed; if it is closed, the
			// event and DiKuang windows are closed and the store window is opened.
			if(YunBiaoWindowManager.GetInstance().REQ_START_YUNBIAO_FLAG) {	//开始镖车的协议
				YunBiaoWindowManager.GetInstance().REQ_START_YUNBIAO_FLAG = false;
			} else if(YunBiaoWindowManager.GetInstance().IsOpen) {			//刷货物协议
				YunBiaoWindowManager.GetInstance().InitStoreCargoUI();
			} else {														//开启镖车挖矿
				if(YunBiaoEventWindowManager.GetInstance().IsOpen) {			//镖车记录关闭
					YunBiaoEventWindowManager.GetInstance().Close();
				}

				if(DiKuangWindowManager.GetInstance().IsOpen) {
					DiKuangWindowManager.GetInstance().OnClickClose(false, null);
				}
				YunBiaoWindowManager.GetInstance().Open();
			}
		}
	}
}
