/*
 * Fills a battle-report mail view from an S2CMaillInfo. InitMailInfoWar decides which of the
 * attacker and defender teams is the player's side and fills the header, reward and resource
 * labels. It then builds ship-loss lists for each side from the leader and helper entries, plus a
 * bottom list of the player's own losses for rally or defence mails. The call order inside it
 * matters: MailRewardList sets isRallyOrDefHelper and curSelfHelpInfo, and MailSelfInfo sets
 * curSelfInfo, and the bottom loss block reads all three afterwards. Button handlers jump to map
 * points, open profile or power-up windows, share, replay or delete the mail.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class MailInfoWar : MonoBehaviour {
	public long MailId;
	public UITexture MialTypeTextureBg;
	public UILabel MailTypeLabel;
	public UILabel MailTitleLabel;
	public UILabel MailSubTitleLab;
	public UILabel MailTimeLabel;
	public UILabel MailTimeLabel2;
	public UILabel MailResultLabel;
	public UILabel MailResultLabel2;

	public UILabel MailResultLabelV;
	public UILabel MailResultLabelV2;

	public GameObject MailWarParents;
	public UILabel TipsFightLabel;
	public GameObject ResSubObj;
	public GameObject ResSubLabelObj;
	public UILabel ResTitleLab;
	public GameObject HonourSubObj;
	public UILabel ResOilLab;
	public UILabel ResElectricLab;
	public UILabel ResUraniumLab;
	public UILabel ResHonourLab;
	public GameObject GetItemObj;
	public GameObject RewardItemParents;

	public UILabel MyFlagLabel;
	public UILabel MyNameLabel;
	public UILabel MyPointLabel;
	public UILabel MyCVNameLabel;
	public UITexture MyCVHeadIcon;
	public UISprite MyCVPinzhiSpr;
	public UISprite MyFormatinIdSpr;
	public UILabel MyExp;
	public UISlider MyHpSlider;
	public UILabel MyHpLabel;
	public UILabel MyLossTypeLab;
	public UILabel MyLossNullLab;
	public GameObject MyLossParent;
	public UISprite MyLossBgSprAnchor;
	public UISprite MyLossBgSpr2;
	public GameObject MyLossFlagLab;

	public UILabel EnemyFlagLabel;
	public UILabel EnemyNameLabel;
	public UILabel EnemyPointLabel;
	public UILabel EnemyCVNameLabel;
	public UITexture EnemyCVHeadIcon;
	public UISprite EnemyCVPinzhiSpr;
	public UISprite EnemyFormatinIdSpr;
	public UILabel EnemyExp;
	public UISlider EnemyHpSlider;
	public UILabel EnemyHpLabel;
	public UILabel EnemyLossTypeLab;
	public UILabel EnemyLossNullLab;
	public GameObject EnemyLossParent;
	public UISprite EnemyLossBgSprAnchor;
	public UISprite EnemyLossBgSpr2;
	public GameObject EnemyLossFlagLab;

	public GameObject BottomLossObj;
	public GameObject BottomLossParent;

	public UIButton PlayBattleBtn;
	public UISprite PlayBattleBtnbg2;

	public UIButton UpSelfBtn;

	public GameObject BottomBtnPanel;
	public GameObject ShowProfileBtn;

	/// <summary>
	/// Both teams come straight from MailInfo.accessory.fightMail; which one is "self" is decided
	/// by selfAtkOrDef in InitMailInfoWar.
	/// </summary>
	S2CTeam attackerInfo;
	S2CTeam defenserInfo;
	/// <summary>
	/// Set by MailSelfInfo and read by the bottom loss block in InitMailInfoWar when the player is
	/// the leader rather than a helper.
	/// </summary>
	S2CTeam curSelfInfo;
	/// <summary>
	/// Set only when MailRewardList finds the client's role id among the helpers of the player's
	/// side; otherwise it stays null and the helper branch of the bottom loss block draws nothing.
	/// </summary>
	S2CFightHelper curSelfHelpInfo;
	int MyWorldUnitX;
	int MyWorldUnitY;
	int EnemyWorldUnitX;
	int EnemyWorldUnitY;
	bool isHaveFightId;
	/// <summary>
	/// True for branch types 66, 71, 67 and 72; it turns on the bottom loss panel and hides the
	/// enemy formation sprite.
	/// </summary>
	bool isRallyOrDef;
	bool isRallyOrDefHelper;
	bool isPVEMail;
	GameObject lostShipPrefab;
	S2CMaillInfo MailInfo = new S2CMaillInfo();
	/// <summary>
	/// Distinct ship ids gathered from leader and helper totals, one list per side; the
	/// CheckContainsId methods keep duplicates out.
	/// </summary>
	List<int> myLostShipIdList = new List<int>();
	List<int> enemyLostShipIdList = new List<int>();
	int curGroupId;
	long curArgId;
	int MailMark;
	/// <summary>
	/// Stays -1 until InitMailInfoWar copies attackOrdefen; a value of 0 makes the defender the
	/// player's side, and any other value makes the attacker the player's side.
	/// </summary>
	int selfAtkOrDef = -1;
	int MailChildType = 0;
	GameObject getItemPerfab;
	bool isShareMail = false;
	UIScrollView panelUIScrollView;

	/// <summary>
	/// Passed to the profile window by OnClickShowProfile; they stay empty lists when a leader has
	/// no boosts entry.
	/// </summary>
	List<PBIntKeyValue> myBoots = new List<PBIntKeyValue>();
	List<PBIntKeyValue> enemyBoots = new List<PBIntKeyValue>();

	/// <summary>
	/// Subscribes to the delete event before any mail is shown, so a delete reply for this view is
	/// not missed; the two prefabs are loaded once and reused for every reward and loss row.
	/// </summary>
	void Awake(){
		Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
		getItemPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarReward",false,true,true);
		lostShipPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarShipList",false,true,true);
		if(MailWarParents != null){
			// The scroll view is taken from the parent of MailWarParents, so ResetWarMailTatable
			// depends on that hierarchy.
			panelUIScrollView = MailWarParents.transform.parent.GetComponent<UIScrollView>();
		}
	}

	void OnDisable (){
		// Removes the handler added in Awake, so a hidden view no longer reacts to delete replies.
		Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
	}
	
	/// <summary>
	/// Entry point; isShare hides the power-up button, the bottom button panel and the resource
	/// section for a mail viewed as a share.
	/// </summary>
	public void InitMailInfoWar(S2CMaillInfo ays,bool isShare=false){
		LittleLoading.Close();
		isShareMail = isShare;
		MailInfo = ays;
		
		curGroupId = ays.group;
		curArgId = ays.arg;
		
		attackerInfo = MailInfo.accessory.fightMail.attacker;
		defenserInfo = MailInfo.accessory.fightMail.defenser;
		// A fightId of -1 means there is no replay, so the play button is hidden and the tip label
		// is shown; isHaveFightId also gates the HP bars filled later.
		if (MailInfo.accessory.fightMail.fightId == -1) {
			isHaveFightId = false;
			PlayBattleBtn.gameObject.SetActive(false);
			TipsFightLabel.gameObject.SetActive (true);
		} else {
			isHaveFightId = true;
			PlayBattleBtn.gameObject.SetActive(true);
			TipsFightLabel.gameObject.SetActive (false);
		}
		selfAtkOrDef = MailInfo.accessory.fightMail.attackOrdefen;
		MailId = MailInfo.id;

		MailChildType = MailInfo.branch_type;
		string mailTypeUrl=string.Empty;
		// Branch types 11, 66, 68 and 71 share one header image and the "V" result labels; 12, 67,
		// 69 and 72 share the other image and the plain result labels. Any other type leaves
		// mailTypeUrl empty and toggles neither label set.
		if(MailChildType==11||MailChildType==66||MailChildType==68||MailChildType==71){
			mailTypeUrl="Textures/MailInfoImage/"+ExlField_Mail.GetMailInfoImage(11);
			UpSelfBtn.gameObject.SetActive(false);
			TipsFightLabel.text = ExlDataMgr.GetText(1463);
			MailResultLabel.gameObject.SetActive(false);
			MailResultLabel2.gameObject.SetActive(false);
			MailResultLabelV.gameObject.SetActive(true);
			MailResultLabelV2.gameObject.SetActive(true);
			MailResultLabelV.text = ExlDataMgr.GetText(2000121);
			MailResultLabelV2.text = ExlDataMgr.GetText(2000123);
		}else if(MailChildType==12||MailChildType==67||MailChildType==69||MailChildType==72){
			mailTypeUrl="Textures/MailInfoImage/"+ExlField_Mail.GetMailInfoImage(12);
			if(!isShare){
				UpSelfBtn.gameObject.SetActive(true);
			}else{
				UpSelfBtn.gameObject.SetActive(false);
			}
			TipsFightLabel.text = ExlDataMgr.GetText(1464);
			MailResultLabel.gameObject.SetActive(true);
			MailResultLabel2.gameObject.SetActive(true);
			MailResultLabelV.gameObject.SetActive(false);
			MailResultLabelV2.gameObject.SetActive(false);
			MailResultLabel.text = ExlDataMgr.GetText(2000122);
			MailResultLabel2.text = ExlDataMgr.GetText(2000124);
		}
		MialTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(mailTypeUrl,false,true,true);
		MailTypeLabel.text = ExlDataMgr.GetTranslation(MailInfo.reportType);
		MailTitleLabel.text = ExlDataMgr.GetText (1460) + "(X:" + MailInfo.accessory.fightMail.defenser.leader.point.x + " Y:" + MailInfo.accessory.fightMail.defenser.leader.point.y + ")";
		// The stored time is scaled by 1000 before formatting, so a value of 1500 is passed on as
		// 1500000.
		long longTime = MailInfo.time * 1000L;
		MailTimeLabel.text = Game.FormatTime (longTime, "HH:mm:ss");
		MailTimeLabel2.text = Game.FormatTime (longTime, "yy/MM/dd");
		MailMark = MailInfo.mark;
		if (MailChildType == 66 || MailChildType == 71 || MailChildType == 67 || MailChildType == 72) {
			isRallyOrDef = true;
		} else {
			isRallyOrDef = false;
		}
		//检测奖励
		MailRewardList();

		if (selfAtkOrDef == 0) {
			MyFlagLabel.text = ExlDataMgr.GetText (1416);
			EnemyFlagLabel.text = ExlDataMgr.GetText (1415);
			// isPVEMail follows whether the opposing leader's roleId is 0, and MailEnemyInfo then
			// uses pirate tables instead of player data for that side.
			if (attackerInfo.leader.pirateId != 0 || attackerInfo.leader.pirateId != -1) {
				if (attackerInfo.leader.roleId == 0) {
					isPVEMail = true;
				} else {
					isPVEMail = false;
				}
			} else {
				isPVEMail = false;
			}
			// Self info runs first because it stores curSelfInfo, which the bottom loss block
			// reads after both calls.
			MailSelfInfo (defenserInfo);
			MailEnemyInfo (attackerInfo);
		} else {
			MyFlagLabel.text = ExlDataMgr.GetText (1415);
			EnemyFlagLabel.text = ExlDataMgr.GetText (1416);
			if (defenserInfo.leader.pirateId != 0 || defenserInfo.leader.pirateId != -1) {
				if (defenserInfo.leader.roleId == 0) {
					isPVEMail = true;
				} else {
					isPVEMail = false;
				}
			} else {
				isPVEMail = false;
			}
			MailSelfInfo (attackerInfo);
			MailEnemyInfo (defenserInfo);
		}


		// The subtitle names the opponent: for a player opponent it shows an optional alliance tag
		// in brackets and then the name; for a pirate opponent it shows the faction looked up by
		// pirateId.
		if(!isPVEMail){
			if(selfAtkOrDef==0){
				if(attackerInfo.leader.allanceTag != string.Empty){
					MailSubTitleLab.text = "VS. (" + attackerInfo.leader.allanceTag + ")" + attackerInfo.leader.name;
				}else{
					MailSubTitleLab.text = "VS. " + attackerInfo.leader.name;
				}
			}else{
				if(defenserInfo.leader.allanceTag != string.Empty){
					MailSubTitleLab.text = "VS. (" + defenserInfo.leader.allanceTag + ")" + defenserInfo.leader.name;
				}else{
					MailSubTitleLab.text = "VS. " + defenserInfo.leader.name;
				}
			}
		}else{
			if(selfAtkOrDef==0){
				MailSubTitleLab.text = "VS. " + ExlField_PirateData.GetPirateFactionByID (attackerInfo.leader.pirateId);
			}else{
				MailSubTitleLab.text = "VS. " + ExlField_PirateData.GetPirateFactionByID (defenserInfo.leader.pirateId);
			}
		}
		// The profile button is offered only when both leaders carry a boosts object.
		if(attackerInfo.leader.boosts != null && defenserInfo.leader.boosts != null){
			ShowProfileBtn.SetActive(true);
		}else{
			ShowProfileBtn.SetActive(false);
		}
		if(!isShare){
			BottomBtnPanel.SetActive(true);
		}else{
			BottomBtnPanel.SetActive(false);
		}


		// The bottom loss panel is hidden first and shown again only for rally or defence mails.
		BottomLossObj.SetActive (false);
		if (isRallyOrDef) {
			BottomLossObj.SetActive (true);
			// A helper lists only its own contribution from curSelfHelpInfo, while a leader lists
			// the leader's totals. In both cases a row is made only for ship ids whose matching
			// lost value is nonzero.
			if(isRallyOrDefHelper){
				if(curSelfHelpInfo != null){
					foreach(PBIntKeyValue pk in curSelfHelpInfo.total){
						PBArg3 pb = new PBArg3();
						pb.arg1 = pk.key;
						pb.arg2 = pk.value;
						pb.arg3 = 0;
						// Looks up the lost count for the same ship id; the first match wins, and
						// a missing id keeps arg3 at 0, so no row is added.
						foreach(PBIntKeyValue lo in curSelfHelpInfo.lost){
							if(lo.key == pk.key){
								pb.arg3 = lo.value;
								break;
							}
						}
						if(pb.arg3 != 0){
							GameObject itemobj = NGUITools.AddChild(BottomLossParent,lostShipPrefab);
							MailInfoSpyOnShipInfoList mInfo = itemobj.GetComponent<MailInfoSpyOnShipInfoList>();
							mInfo.MailWarInit(pb);
						}
					}
				}
			}else{
				foreach(PBIntKeyValue pk in curSelfInfo.leader.total){
					PBArg3 pb = new PBArg3();
					pb.arg1 = pk.key;
					pb.arg2 = pk.value;
					pb.arg3 = 0;
					foreach(PBIntKeyValue lo in curSelfInfo.leader.lost ){
						if(lo.key == pk.key){
							pb.arg3 = lo.value;
							break;
						}
					}
					if(pb.arg3 != 0){
						GameObject itemobj = NGUITools.AddChild(BottomLossParent,lostShipPrefab);
						MailInfoSpyOnShipInfoList mInfo = itemobj.GetComponent<MailInfoSpyOnShipInfoList>();
						mInfo.MailWarInit(pb);
					}
				}
			}
			BottomLossParent.GetComponent<UITable>().Reposition();
		}
		// Layout is finished after a 0.2 second delay, so the tables filled above have had time to
		// settle before the scroll view is reset.
		Invoke ("ResetWarMailTatable", 0.2f);
	}

	/// <summary>
	/// Repositions the main table and resets the scroll view. It then compares the two loss
	/// backgrounds, hides the shorter side's anchor sprite and stretches that side's alternate
	/// sprite to the taller height.
	/// </summary>
	void ResetWarMailTatable(){
		if (MailWarParents != null) {
			MailWarParents.GetComponent<UITable> ().Reposition ();
			panelUIScrollView.ResetPosition ();
			panelUIScrollView.RestrictWithinBounds (true);
			panelUIScrollView.ResetClipping ();
		}
		Vector2 lossVect2 = MyLossBgSprAnchor.localSize;
		// Example: with my height 300 and enemy height 200, the enemy anchor is hidden and
		// EnemyLossBgSpr2 gets height 300. With equal heights the else branch hides my anchor
		// instead.
		if(lossVect2.y > EnemyLossBgSprAnchor.localSize.y){
			EnemyLossBgSprAnchor.gameObject.SetActive(false);
			EnemyLossBgSpr2.gameObject.SetActive(true);
			EnemyLossBgSpr2.height = (int)MyLossBgSprAnchor.localSize.y;
		}else{
			MyLossBgSprAnchor.gameObject.SetActive(false);
			MyLossBgSpr2.gameObject.SetActive(true);
			MyLossBgSpr2.height = (int)EnemyLossBgSprAnchor.localSize.y;
		}
	}

	/// <summary>
	/// Chooses the reward source for the client. It is the leader's rewards when the client leads
	/// the player's side; otherwise it is the first helper whose roleId matches the client. Type 7
	/// rewards become item rows, and all other types go to the resource labels.
	/// </summary>
	void MailRewardList(){
		if(!isShareMail){
			ResSubObj.SetActive(true);
		}else{
			ResSubObj.SetActive(false);
		}
		List<PBReward> rewardList = new List<PBReward> ();
		if(selfAtkOrDef==0){
			if(defenserInfo.leader.roleId==Singleton<Game>.Instance.ClientRoleInfo.role_id){
				// Recorded here because the bottom loss block in InitMailInfoWar uses it to pick
				// between leader and helper data.
				isRallyOrDefHelper=false;
				if(defenserInfo.leader.rewards!=null){
					rewardList = defenserInfo.leader.rewards.reward;
				}
				ResSubLabelObj.SetActive(true);
				ResTitleLab.text = ExlDataMgr.GetText(1410);
				HonourSubObj.SetActive(false);
			}else{
				// When no helper matches, rewardList stays empty, curSelfHelpInfo stays null and
				// the honour section is still shown for a non-shared mail.
				foreach(S2CFightHelper help in defenserInfo.helper){
					if(help.roleId==Singleton<Game>.Instance.ClientRoleInfo.role_id){
						isRallyOrDefHelper=true;
						curSelfHelpInfo=help;
						if(help.rewards!=null){
							rewardList = help.rewards.reward;
						}
						
						// A helper's loyalty of 0 leaves the honour label as it was; a later type
						// 9 reward can still overwrite it in MailResourcesCount.
						if(help.loyalty!=0){
							ResHonourLab.text=GameCoinUtil.ToQianFenHaoString(help.loyalty);
						}
						ResTitleLab.text = ExlDataMgr.GetText(1468);
						break;
					}
				}
				ResSubLabelObj.SetActive(false);

				if(!isShareMail){
					HonourSubObj.SetActive(true);
				}
			}
		}else{
			if(attackerInfo.leader.roleId==Singleton<Game>.Instance.ClientRoleInfo.role_id){
				isRallyOrDefHelper=false;
				if(attackerInfo.leader.rewards!=null){
					rewardList=attackerInfo.leader.rewards.reward;
				}
				ResSubLabelObj.SetActive(true);
				ResTitleLab.text = ExlDataMgr.GetText(1410);
				HonourSubObj.SetActive(false);
			}else{
				foreach(S2CFightHelper helps in attackerInfo.helper){
					if(helps.roleId==Singleton<Game>.Instance.ClientRoleInfo.role_id){
						isRallyOrDefHelper=true;
						curSelfHelpInfo=helps;
						if(helps.rewards!=null){
							rewardList=helps.rewards.reward;
						}
						if(helps.loyalty!=0){
							ResHonourLab.text=GameCoinUtil.ToQianFenHaoString(helps.loyalty);
						}
						ResTitleLab.text = ExlDataMgr.GetText(1468);
						break;
					}
				}
				ResSubLabelObj.SetActive(false);

				if(!isShareMail){
					HonourSubObj.SetActive(true);
				}
			}
		}


		// The item section is switched on if at least one type 7 reward exists; it is never
		// switched off here.
		foreach(PBReward pr in rewardList){
			if(pr.type==7){
				GetItemObj.SetActive(true);
				break;
			}
		}

		// Counts item rows from 1 to give each one a numbered name.
		int itemId = 1;
		BoxCollider boxCollider = RewardItemParents.GetComponent<BoxCollider> ();
		if(rewardList != null){
			foreach(PBReward pr2 in rewardList){
				if(pr2.type != 7){
					MailResourcesCount(pr2);
				}else{
					GameObject mOther = NGUITools.AddChild (RewardItemParents, getItemPerfab);
					// The {0:d2} format pads to two digits, so row 9 is named bReward09 and row 10
					// is named bReward10.
					mOther.name = "bReward" + string.Format ("{0:d2}", itemId);
					MailRewardItem mItem = mOther.GetComponent<MailRewardItem>();
					string iconUrl = ExlField_Item.GetItemRes((int)pr2.arg1);
					mItem.SetIcon(iconUrl);
					mItem.SetName(ExlField_Item.GetItemName((int)pr2.arg1,0),ExlField_Item.GetItemQua((int)pr2.arg1));
					mItem.SetCount(pr2.arg2);
					itemId++;
				}
			}
		}
		RewardItemParents.GetComponent<UITable>().Reposition();
	}
	
	/// <summary>
	/// Writes one resource amount into its label, chosen by reward type: 9 goes to honour, 4 to
	/// oil, 3 to electric and 2 to uranium. Negative amounts show in red with their minus sign, and
	/// positive ones show in green with a leading "+". An amount of 0 leaves the label untouched,
	/// and honour is written only when positive.
	/// </summary>
	void MailResourcesCount(PBReward reward){
		if(reward.type==9){
			if(reward.arg1>0){
				ResHonourLab.text=GameCoinUtil.ToQianFenHaoString(reward.arg1);
			}
		}else if(reward.type==4){
			if(reward.arg1<0){
				ResOilLab.text=GameCoinUtil.ToQianFenHaoString(reward.arg1);
				// The colour channels are 0-255 values divided by 255, as Unity's Color takes
				// floats from 0 to 1.
				ResOilLab.color= new Color(194.0f/255.0f,14.0f/255.0f,16.0f/255.0f);
			}else if(reward.arg1>0){
				ResOilLab.text="+"+GameCoinUtil.ToQianFenHaoString(reward.arg1);
				ResOilLab.color= new Color(61.0f/255.0f,219.0f/255.0f,41.0f/255.0f);
			}
		}else if(reward.type==3){
			if(reward.arg1<0){
				ResElectricLab.text=GameCoinUtil.ToQianFenHaoString(reward.arg1);
				ResElectricLab.color= new Color(194.0f/255.0f,14.0f/255.0f,16.0f/255.0f);
			}else if(reward.arg1>0){
				ResElectricLab.text="+"+GameCoinUtil.ToQianFenHaoString(reward.arg1);
				ResElectricLab.color= new Color(61.0f/255.0f,219.0f/255.0f,41.0f/255.0f);
			}
		}else if(reward.type==2){
			if(reward.arg1<0){
				ResUraniumLab.text=GameCoinUtil.ToQianFenHaoString(reward.arg1);
				ResUraniumLab.color= new Color(194.0f/255.0f,14.0f/255.0f,16.0f/255.0f);
			}else if(reward.arg1>0){
				ResUraniumLab.text="+"+GameCoinUtil.ToQianFenHaoString(reward.arg1);
				ResUraniumLab.color= new Color(61.0f/255.0f,219.0f/255.0f,41.0f/255.0f);
			}
		}
	}
	
	/// <summary>
	/// Fills the player's side: name, coordinates, leader card, formation, boosts, experience and
	/// HP. It then builds the loss list by merging the leader and helper counts for each ship id.
	/// </summary>
	void MailSelfInfo(S2CTeam selfInfo){
		curSelfInfo=selfInfo;
		if(selfInfo.leader.allanceTag != string.Empty){
			MyNameLabel.text = "(" + selfInfo.leader.allanceTag + ")" + selfInfo.leader.name;
		}else{
			MyNameLabel.text = selfInfo.leader.name;
		}
		MyWorldUnitX=selfInfo.leader.point.x;
		MyWorldUnitY=selfInfo.leader.point.y;
		// The coordinates are wrapped in [u] tags, which NGUI renders as underlined text, marking
		// the label as clickable for OnClickMyPoint.
		MyPointLabel.text = "[u](X:" + MyWorldUnitX + " Y:" + MyWorldUnitY + ")[/u]";
		MyCVNameLabel.text = " " + ExlField_CVData.GetName (selfInfo.leader.airCraftId) + " " + ExlDataMgr.GetText (2000051) + selfInfo.leader.level;
		int cvQua = ExlField_CVData.GetQuality (selfInfo.leader.airCraftId);
		MyCVNameLabel.color = Game.DockMgr.GetQualityColor (cvQua);
		string cvHeadIcon = ExlField_CVData.GetHeadRes (selfInfo.leader.airCraftId);
		MyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture (cvHeadIcon, false, true, true);
		MyCVPinzhiSpr.spriteName = Game.DockMgr.GetqualityIcon (cvQua);
		SetMyBianDui (selfInfo.leader.formationId);
		if(selfInfo.leader.boosts != null &&selfInfo.leader.boosts.entry != null){
			myBoots = selfInfo.leader.boosts.entry;
		}
		MyHpLabel.gameObject.SetActive (false);
		MyHpSlider.gameObject.SetActive (false);
		MyExp.gameObject.SetActive (false);
		if(selfInfo.leader.exp!=0){
			MyExp.gameObject.SetActive (true);
			MyExp.text="Exp: +"+selfInfo.leader.exp;
		}
		// The HP bar is the current HP divided by the maximum HP for that aircraft and level. For
		// example, 750 out of 1000 gives a slider value of 0.75.
		if (isHaveFightId) {
			MyHpLabel.gameObject.SetActive (true);
			MyHpSlider.gameObject.SetActive (true);
			int cvPutHp = ExlField_CVData.GetHpRealValue (selfInfo.leader.airCraftId, selfInfo.leader.level);
			MyHpSlider.value = selfInfo.leader.currentHp * 1.0f / (cvPutHp * 1.0f);
			MyHpLabel.text = GameCoinUtil.ToQianFenHaoString (selfInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString (cvPutHp);
		}
		// When the leader's total list is empty, only the "no loss" label shows, and helper totals
		// are not examined at all.
		if (selfInfo.leader.total.Count <= 0) {
			MyLossNullLab.gameObject.SetActive (true);
		} else {
			int tt = 0;
			MyLossNullLab.gameObject.SetActive (false);

			// First pass collects each distinct ship id in the order it is first seen, leader
			// first and then each helper.
			foreach (PBIntKeyValue kv in selfInfo.leader.total) {
				if (!CheckContainsIdInMy (kv.key)) {
					myLostShipIdList.Add (kv.key);
				}
			}
			foreach (S2CFightHelper helper in selfInfo.helper) {
				foreach (PBIntKeyValue kc in helper.total) {
					if (!CheckContainsIdInMy (kc.key)) {
						myLostShipIdList.Add (kc.key);
					}
				}
			}


			// Second pass sums totals and losses for each id over the leader and every helper;
			// each source adds at most its first matching entry. Example: leader total {101:5} and
			// lost {101:2}, plus a helper with total {101:3, 102:4} and lost {101:1}. This gives
			// 101 with arg2 8 and arg3 3, which gets a row, and 102 with arg2 4 and arg3 0, which
			// gets none.
			for(int i=0;i<myLostShipIdList.Count ;i++){
				PBArg3 pb=new PBArg3();
				pb.arg1=myLostShipIdList[i];
				pb.arg2=0;
				pb.arg3=0;
				foreach(PBIntKeyValue pk in  selfInfo.leader.total){
					if(pk.key==myLostShipIdList[i]){
						pb.arg2+=pk.value;
						break;
					}
				}
				foreach(PBIntKeyValue pk in  selfInfo.leader.lost){
					if(pk.key==myLostShipIdList[i]){
						pb.arg3+=pk.value;
						break;
					}
				}
				foreach(S2CFightHelper ss in selfInfo.helper ){
					foreach(PBIntKeyValue pk in ss.total){
						if(pk.key==myLostShipIdList[i]){
							pb.arg2+=pk.value;
							break;
						}
					}
					foreach(PBIntKeyValue pk in ss.lost ){
						if(pk.key==myLostShipIdList[i]){
							pb.arg3+=pk.value;
							break;
						}
					}
				}
				if(pb.arg3!=0){
					GameObject itemobj=NGUITools.AddChild(MyLossParent,lostShipPrefab);
					// The tt counter only advances for rows actually added, so names run
					// lossItem0, lossItem1 and so on without gaps.
					itemobj.name="lossItem"+tt;
					MailInfoSpyOnShipInfoList mInfo=itemobj.GetComponent<MailInfoSpyOnShipInfoList>();
					mInfo.MailWarInit(pb);
					tt++;
				}
				
			}
			MyLossParent.GetComponent<UITable>().Reposition();
		}

	}
	/// <summary>
	/// Mirrors MailSelfInfo for the opposing side. It reads isPVEMail and isRallyOrDef, so
	/// InitMailInfoWar must set both before calling it.
	/// </summary>
	void MailEnemyInfo(S2CTeam enemyInfo){
		EnemyWorldUnitX=enemyInfo.leader.point.x;
		EnemyWorldUnitY=enemyInfo.leader.point.y;
		EnemyPointLabel.text = "[u](X:" + enemyInfo.leader.point.x + " Y:" + enemyInfo.leader.point.y + ")[/u]";
		int cvEnemyQua = 0;
		string cvPerHead = string.Empty;
		// A player opponent is drawn from its own leader data, while a pirate uses the pirate
		// tables by pirateId for name, aircraft, level, quality, head icon and maximum HP.
		if (!isPVEMail) {
			if (enemyInfo.leader.allanceTag != string.Empty) {
				EnemyNameLabel.text = "(" + enemyInfo.leader.allanceTag + ")" + enemyInfo.leader.name;
			} else {
				EnemyNameLabel.text = enemyInfo.leader.name;
			}
			EnemyNameLabel.color = new Color (137.0f / 255.0f, 254.0f / 255.0f, 242.0f / 255.0f);
			EnemyCVNameLabel.text = ExlField_CVData.GetName (enemyInfo.leader.airCraftId) + " " + ExlDataMgr.GetText (2000051) + enemyInfo.leader.level;
			cvEnemyQua = ExlField_CVData.GetQuality (enemyInfo.leader.airCraftId);
			EnemyCVNameLabel.color = Game.DockMgr.GetQualityColor(cvEnemyQua);
			cvPerHead = ExlField_CVData.GetHeadRes(enemyInfo.leader.airCraftId);
		} else {
			EnemyNameLabel.text = ExlField_PirateData.GetPirateNameByID(enemyInfo.leader.pirateId);
			EnemyNameLabel.color = new Color(255.0f/255.0f,255.0f/255.0f,255.0f/255.0f);
			int pirateCVId = ExlField_PirateData.GetCVIdByPirateId(enemyInfo.leader.pirateId);
			EnemyCVNameLabel.text = ExlField_CVData.GetName (pirateCVId) + " " + ExlDataMgr.GetText (2000051) + ExlField_PirateData.GetCVLvByPirateId(enemyInfo.leader.pirateId);
			cvEnemyQua = ExlField_CVData.GetQuality(pirateCVId);
			EnemyCVNameLabel.color = Game.DockMgr.GetQualityColor(cvEnemyQua);
			cvPerHead = ExlField_PirateData.GetPirateHeadIconByID(enemyInfo.leader.pirateId);
		}
		EnemyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture (cvPerHead, false, true, true);
		EnemyCVPinzhiSpr.spriteName = Game.DockMgr.GetqualityIcon (cvEnemyQua);
		EnemyFormatinIdSpr.gameObject.SetActive(false);
		// The enemy formation sprite is shown only in player-versus-player mails that are not
		// rally or defence types.
		if(!isRallyOrDef&&!isPVEMail){
			EnemyFormatinIdSpr.gameObject.SetActive(true);
			SetEnemyBianDui (enemyInfo.leader.formationId);
		}
		if(enemyInfo.leader.boosts != null &&enemyInfo.leader.boosts.entry != null){
			enemyBoots = enemyInfo.leader.boosts.entry;
		}
		EnemyHpLabel.gameObject.SetActive (false);
		EnemyExp.gameObject.SetActive (false);
		EnemyHpSlider.gameObject.SetActive (false);
		// Unlike the player's side, the enemy's experience line appears only when a replay exists.
		if (isHaveFightId) {
			EnemyHpLabel.gameObject.SetActive (true);
			EnemyHpSlider.gameObject.SetActive (true);
			if(enemyInfo.leader.exp!=0){
				EnemyExp.gameObject.SetActive (true);
				EnemyExp.text="Exp: +"+enemyInfo.leader.exp;
			}
			if(!isPVEMail){
				int cvEnemyHpMax = ExlField_CVData.GetHpRealValue (enemyInfo.leader.airCraftId, enemyInfo.leader.level);
				EnemyHpSlider.value = enemyInfo.leader.currentHp * 1.0f / (cvEnemyHpMax * 1.0f);
				EnemyHpLabel.text = GameCoinUtil.ToQianFenHaoString (enemyInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString (cvEnemyHpMax);
			}else{
				int pirateLeaderCvHp = ExlField_PirateData.GetCVHp(enemyInfo.leader.pirateId);
				EnemyHpSlider.value = enemyInfo.leader.currentHp * 1.0f / (pirateLeaderCvHp * 1.0f);
				EnemyHpLabel.text = GameCoinUtil.ToQianFenHaoString(enemyInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString(pirateLeaderCvHp);
			}
		}
		// Same two-pass merge as the player's side, written into enemyLostShipIdList and
		// EnemyLossParent.
		if (enemyInfo.leader.total.Count <= 0) {
			EnemyLossNullLab.gameObject.SetActive (true);
		} else {
			int tt = 0;
			EnemyLossNullLab.gameObject.SetActive (false);
			foreach (PBIntKeyValue kv in enemyInfo.leader.total) {
				if(!CheckContainsIdInEnemy(kv.key)){
					enemyLostShipIdList.Add(kv.key);
				}
			}

			foreach (S2CFightHelper helper in enemyInfo.helper) {
				foreach (PBIntKeyValue kc in helper.total) {
					if(!CheckContainsIdInEnemy(kc.key)){
						enemyLostShipIdList.Add(kc.key);
					}
				}
			}

			for(int i=0;i<enemyLostShipIdList.Count ;i++){
				PBArg3 pb=new PBArg3();
				pb.arg1=enemyLostShipIdList[i];
				pb.arg2=0;
				pb.arg3=0;
				foreach(PBIntKeyValue pk in  enemyInfo.leader.total){
					if(pk.key==enemyLostShipIdList[i]){
						pb.arg2+=pk.value;
						break;
					}
				}
				foreach(PBIntKeyValue pk in  enemyInfo.leader.lost){
					if(pk.key==enemyLostShipIdList[i]){
						pb.arg3+=pk.value;
						break;
					}
				}
				foreach(S2CFightHelper ss in enemyInfo.helper ){
					foreach(PBIntKeyValue pk in ss.total){
						if(pk.key==enemyLostShipIdList[i]){
							pb.arg2+=pk.value;
							break;
						}
					}
					foreach(PBIntKeyValue pk in ss.lost){
						if(pk.key==enemyLostShipIdList[i]){
							pb.arg3+=pk.value;
							break;
						}
					}
				}
				if(pb.arg3!=0){
					GameObject itemobj=NGUITools.AddChild(EnemyLossParent,lostShipPrefab);
					itemobj.name="lossItem"+tt;
					MailInfoSpyOnShipInfoList mInfo=itemobj.GetComponent<MailInfoSpyOnShipInfoList>();
					mInfo.MailWarInit(pb);
					tt++;
				}
				
			}
			EnemyLossParent.GetComponent<UITable>().Reposition();
		}

	}

	/// <summary>
	/// Linear search over the player's id list; this is enough because each list holds only the
	/// distinct ship ids of one report.
	/// </summary>
	bool CheckContainsIdInMy(int id){
		if(myLostShipIdList!=null){
			for(int i=0;i<myLostShipIdList.Count ;i++){
				if(myLostShipIdList[i]==id){
					return true;
				}
			}
		}
		return false;
	}
	bool CheckContainsIdInEnemy(int id){
		if(enemyLostShipIdList!=null){
			for(int i=0;i<enemyLostShipIdList.Count;i++){
				if(enemyLostShipIdList[i]==id){
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Maps formation ids 1 to 5 to matching sprite names and hides the sprite for 0 or below. Ids
	/// above 5 keep the current sprite, and no branch shows a hidden sprite again.
	/// </summary>
	void SetMyBianDui(int bianduiId){
		if(bianduiId <= 0){
			MyFormatinIdSpr.gameObject.SetActive(false);
		}else if(bianduiId==1){
			MyFormatinIdSpr.spriteName="TY-biandui_1";
		}else if(bianduiId==2){
			MyFormatinIdSpr.spriteName="TY-biandui_2";
		}else if(bianduiId==3){
			MyFormatinIdSpr.spriteName="TY-biandui_3";
		}else if(bianduiId==4){
			MyFormatinIdSpr.spriteName="TY-biandui_4";
		}else if(bianduiId==5){
			MyFormatinIdSpr.spriteName="TY-biandui_5";
		}
	}
	void SetEnemyBianDui(int bianduiId){
		if(bianduiId <= 0){
			EnemyFormatinIdSpr.gameObject.SetActive(false);
		}else if(bianduiId==1){
			EnemyFormatinIdSpr.spriteName="TY-biandui_1";
		}else if(bianduiId==2){
			EnemyFormatinIdSpr.spriteName="TY-biandui_2";
		}else if(bianduiId==3){
			EnemyFormatinIdSpr.spriteName="TY-biandui_3";
		}else if(bianduiId==4){
			EnemyFormatinIdSpr.spriteName="TY-biandui_4";
		}else if(bianduiId==5){
			EnemyFormatinIdSpr.spriteName="TY-biandui_5";
		}
	}

	/// <summary>
	/// Closes all panels and switches scene with the list 1 and 0. It then converts the stored view
	/// coordinates with World.TransformViewUnitToUnit and moves the map there.
	/// </summary>
	public void OnClickMyPoint(){
		WorldUIMain.Instance.CloseAllUIPanel ();
		List<int> soucAndLayerList = new List<int>();
		soucAndLayerList.Add(1);
		soucAndLayerList.Add(0);
		WorldUIMain.Instance.OnSceneChange(soucAndLayerList, true);
		WorldUnit wo = World.TransformViewUnitToUnit (MyWorldUnitX, MyWorldUnitY);
		WorldUIMain.Instance.GotoPositionByUnit (wo.x, wo.y);
	}
	public void OnClickEnemyPoint(){
		WorldUIMain.Instance.CloseAllUIPanel ();
		List<int> soucAndLayerList = new List<int>();
		soucAndLayerList.Add(1);
		soucAndLayerList.Add(0);
		WorldUIMain.Instance.OnSceneChange(soucAndLayerList, true);
		WorldUnit wo = World.TransformViewUnitToUnit (EnemyWorldUnitX, EnemyWorldUnitY);
		WorldUIMain.Instance.GotoPositionByUnit (wo.x, wo.y);
	}

	/// <summary>
	/// Shows a confirmation box; only its OK callback, ClickDelete2, starts the delete.
	/// </summary>
	public void OnClickDeleteMailBtn(){
		MessageCase a = new MessageCase ();
		a.Show (ExlDataMgr.GetText (1466), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK (ClickDelete2));
	}

	/// <summary>
	/// Tells the group list first, then shows a loading indicator while the delete request is
	/// pending. The indicator is closed by S2CMailDeleteOnceSuccess when the reply arrives.
	/// </summary>
	void ClickDelete2(object obj){
		if (MailGroupUI.Instance != null) {
			MailGroupUI.Instance.DeleteClickAfter (curGroupId, curArgId);
		}
		LittleLoading.Open (10);
		Game.MailMgr.MailOnceDelete (MailId);
	}

	void S2CMailDeleteOnceSuccess (PBLongs ays)
	{
		// Replies for other mails are ignored, so several open views can share the event.
		if (!ays.ids.Contains (MailId)) return;
		LittleLoading.Close ();
		WorldUIMain.Instance.CloseLastUIPanel (ClosePanelEnum.NO_CLOSE_EFFECT);
	}

	public void OnClickShareBtn(){
		// Sharing needs alliance membership; without it, message -11217 is pushed and nothing is
		// sent.
		if (!Game.AlliancesMgr.AllianceState) {
			Singleton<MessageTotalMgr>.Instance.PushMessage(-11217, false);
		} else {
			GameSendMsg.MailShare(MailId);
		}
	}

	public void OnClickShowProfile(){
		// The profile window receives the boost lists stored by the self and enemy info calls; a
		// null window is skipped.
		GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/Mail/MailInfoWarProfileUI",false);
		if (go != null) {
			MailInfoWarProfileUI Info = go.GetComponent<MailInfoWarProfileUI>();
			Info.Init(myBoots, enemyBoots);
		}

	}

	public void OnclickUpButton(){
		UnityEngine.Object o = GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpUI",false,true,true);
		GameObject bPre =	o as GameObject;
		GameObject gPre = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI,bPre);
	}

	void ClickBattleDetailBtn(){
		GameObject warDetails = WorldUIMain.Instance.OpenUIWindow("Prefabs/Mail/MailInfoWarDetalis", 0);
		if(warDetails == null)
			return;
		MailInfoWarDetalis details = warDetails.GetComponent<MailInfoWarDetalis>();
	}

	/// <summary>
	/// Asks the server for the replay of this mail's fight id; the button is shown only when that
	/// id is not -1.
	/// </summary>
	public void ClickPlayBattleBtn(){
		GameSendMsg.C2SShowFight (MailInfo.accessory.fightMail.fightId);

	}
}
