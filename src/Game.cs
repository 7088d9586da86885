using System;
using System.Collections.Generic;
using System.Globalization;
using net_pb;
using UnityEngine;

/// <summary>
/// The client's state and its managers. Messages from the server are handled once a frame in
/// Update, on the frame thread: each answer stores its data and raises the event that the screens
/// subscribe to.
/// </summary>
public class Game : Singleton<Game>
{
    public delegate void OnGamePing();
    public delegate void OnReLoginAfterUpdate();
    public delegate void OnItemBuySuccess(int itemId);
    public delegate void OnS2CItemUpdate(int itemId);
    public delegate void OnRoleDataUpdate();
    public delegate void OnS2CCVInfoUpdate(S2CAirCraftCarrier info);
    public delegate void S2CWoundDelegate();
    public delegate void OnQueueTimeFinish(QueueTimeType type);
    public delegate void OnS2CQueueTimeUpdate(PBQueueTimeInfo info);
    public delegate void OnQueueTimeFinshInMgr(QueueTimeType type, int index, PBQueueTimeInfo info);
    public delegate void OnS2CGetPlane();
    public delegate void OnAirItemAdd(PBItem item);
    public delegate void OnAirItemDelete(int itemId);
    public delegate void OnS2CAirOnACChanged(PBPlaneInfo info);
    public delegate void OnShipFactoryDel();
    public delegate void OnS2CResUpdate(S2CBuildingInfo info);
    public delegate void OnS2CMainCityDel();
    public delegate void OnS2COneFormation(S2CWarShipFormation info);
    public delegate void OnS2COneFormationState(PBIntKeyValue info);
    public delegate void OnS2CGetSupportArmy();
    public delegate void OnS2CGetAllReinforcesArmy();
    public delegate void OnS2CGetAlertFormation();
    public delegate void OnS2CGetPrepareFormation();
    public delegate void OnS2CIsFristPeaceTime(int index);
    public delegate void OnHallWarAllianceMarches(S2CAllianceMarches marches);
    public delegate void OnMailDeleteOnce(PBLongs ids);
    public delegate void OnS2CGetRewardRet();
    public delegate void OnMailNew(S2CMaillInfo info);
    public delegate void OnMailList();
    public delegate void OnMailSend(S2CMaillInfo info);
    public delegate void OnMailListLoadMore(S2CGroupMail group);
    public delegate void OnS2CThroughArg(string throughArg);
    public delegate void OnS2CchargeUpdate(PBArg3List arg);
    public delegate void setRewardCNDSingle(PBIntKeyValue arg);
    public delegate void setRewardCNDALL(List<PBIntKeyValue> args);
    public delegate void OnS2CchargeUpdateAfter();
    public delegate void OnGoldUpdate();
    public delegate void OnC2CShowWindowEffect(bool show);

    public static ClientNetWork ClientNetWork = new ClientNetWork();
    public static AndroidBackBtnMgr AndroidBackBtnMgr;
    public static CheckVersionMgr CheckVersionMgr;
    public static CityMgr CityMgr;
    public static MyMarchListMgr MyMarchListMgr;
    public static QuestMgr QuestMgr;
    public static AlliancesMgr AlliancesMgr;
    public static CVMgr CVMgr;
    public static DockMgr DockMgr;
    public static HospitalMgr HospitalMgr;
    public static ItemsMgr ItemsMgr;
    public static LocalResMgr LocalResMgr;
    public static PirateMgr PirateMgr;
    public static QueTimeMgr QueTimeMgr;
    public static RoleBoostsBufferMgr RoleBoostsBufferMgr;
    public static RoleBoostsMgr RoleBoostsMgr;
    public static AcademyMgr AcademyMgr;
    public static ActivityMgr ActivityMgr;
    public static AirPlaneMgr AirPlaneMgr;
    public static BarrackMgr BarrackMgr;
    public static BufferMgr BufferMgr;
    public static ChatMgr ChatMgr;
    public static ClientControlMgr ClientControlMgr;
    public static DayCountMgr DayCountMgr;
    public static FreshmanGuideMgr FreshmanGuideMgr;
    public static FriendMgr FriendMgr;
    public static MailMgr MailMgr;
    public static MiracleMgr MiracleMgr;
    public static PayMgr PayMsg;
    /// <summary>
    /// The products that the payment SDK reported it sells; every session's PayMsg lists them.
    /// </summary>
    private static List<Product_Pay> payProducts = new List<Product_Pay>();
    public static PopupControlMgr PopupControlMgr;
    public static VIPMgr VIPMgr;
    public static WarshipAcademyMgr WarshipAcademyMgr;
    public static RankingMgr RankingMgr;
    public static FleetCardMgr FleetCardMgr;
    public static HideOrShowMgr HideOrShowMgr;

    /// <summary>True once the stronghold's level-up reward window was opened.</summary>
    public static bool BaseUped;
    /// <summary>True once a carrier's level-up window was opened.</summary>
    public static bool CVUped;

    /// <summary>
    /// The last fight that the server sent; the battle scene plays it and shows its result.
    /// </summary>
    public static S2CFightResult S2CFightResult;

    /// <summary>
    /// Server time in milliseconds, moved on by the frame time between two server answers.
    /// </summary>
    private static double serverTimeMs;

    /// <summary>
    /// True while the activities wait for the server time (GetActivityServerTime_bw).
    /// </summary>
    private bool waitingActivityTime;

    #region events
    /// <summary>Raised when the login answer brings the server list.</summary>
    public Action CheckGetLaterEvent;
    /// <summary>Raised when the server accepts the client version.</summary>
    public Action GetServerVersionEvent;
    /// <summary>Raised when the update check finds nothing more to download.</summary>
    public Action CheckVersionOverEvent;
    /// <summary>Progress of the data load: fraction done and a translation key (or empty).</summary>
    public Action<float, string> SetProgressEvent;
    public Action OnS2CEnterGameEvt;
    public Action ExlDataInitEndEvt;
    /// <summary>Raised after a successful login.</summary>
    public Action LoginGameLaterEvent;
    /// <summary>Raised when the login server hands out the game server's address.</summary>
    public Action GetIpPortLater;
    public Action OnS2CLoginFailEvent;
    /// <summary>Raised when a connection made without a callback (the game server's) is open.</summary>
    public Action CreatSessionSuccess;
    public OnGamePing GamePing;
    public OnReLoginAfterUpdate ReLoginAfterUpdateEvent;
    /// <summary>Raised with the item id when buying an item succeeded.</summary>
    public OnItemBuySuccess ItemBuySuccess;
    /// <summary>Raised with the item id for each item whose count the server changed.</summary>
    public OnS2CItemUpdate ItemUpdate;
    /// <summary>Raised when the server changed entries of RoleData.</summary>
    public OnRoleDataUpdate RoleDataUpdateTo;
    /// <summary>Raised with the carrier whose data changed.</summary>
    public OnS2CCVInfoUpdate S2CCVInfoUpdateEvent;
    /// <summary>Raised when the world tiles around the viewed area arrive.</summary>
    public Action<S2CRsses> S2CWorldLandResDataEvt;
    /// <summary>Raised with the player's wonder score: key the BermudaAward row, value the points.</summary>
    public Action<PBIntKeyValue> S2CWONDER_SEE_SCORE_Event;
    /// <summary>Raised when the alliance's emblem was changed.</summary>
    public Action AllianceChangeSymbolSuccess;
    /// <summary>Raised when a screen reached a point where the freshman guide may go on.</summary>
    public Action Guide;
    /// <summary>Raised when the wounded ships changed (Game.HospitalMgr).</summary>
    public S2CWoundDelegate S2CWoundEvt;
    /// <summary>Raised when the top rankers arrived (Game.RankingMgr).</summary>
    public Action OnS2CRankingEvt;
    /// <summary>Raised when the rankers of one statistic arrived.</summary>
    public Action OnS2CRankingDetailEvt;
    /// <summary>Raised when the player's own places arrived.</summary>
    public Action OnS2CUserRankingEvt;
    /// <summary>Raised when the pay bundles arrived.</summary>
    public Action OnPayRewardEvt;
    /// <summary>Raised when the monthly cards that can be bought changed.</summary>
    public Action OnS2CMonthRewardEvt;

    /// <summary>Raised with a queue's type when one of the player's queues finished.</summary>
    public OnQueueTimeFinish QueueTimeFinish;
    /// <summary>Raised with the queue that started or changed (a speed-up moves its end).</summary>
    public OnS2CQueueTimeUpdate QueueTimeUpdate;
    /// <summary>Raised when the time of the second building queue (Game.QueTimeMgr.ItemTime) changed.</summary>
    public Action QueueItemTimeUpdate;
    /// <summary>Raised when a queue that a manager tracks (a building's) finished: its type, index and info.</summary>
    public OnQueueTimeFinshInMgr QueueTimeFinshInMgr;
    /// <summary>Raised when the planes made in the aircraft factory were collected or their making changed.</summary>
    public OnS2CGetPlane GetPlane;
    /// <summary>Raised with a plane, chip or material that came into the hangar.</summary>
    public OnAirItemAdd AirItemAdd;
    /// <summary>Raised with the item id of a plane that left the hangar.</summary>
    public OnAirItemDelete AirItemDelete;
    /// <summary>Raised with a plane that was put on or taken off a carrier.</summary>
    public OnS2CAirOnACChanged AirOnACChanged;
    /// <summary>Raised when the ships that the shipyards make changed.</summary>
    public OnShipFactoryDel ShipFactoryEvt;
    /// <summary>Raised with a resource building whose stored output changed.</summary>
    public OnS2CResUpdate ResUpdateEvt;
    /// <summary>Raised when the city's buildings changed (Game.CityMgr.MainCityInfo).</summary>
    public OnS2CMainCityDel MainCityDataEvt;
    /// <summary>Raised with a formation whose ships or carrier changed.</summary>
    public OnS2COneFormation OneFormation;
    /// <summary>Raised with a formation's new state: key the formation id, value the state.</summary>
    public OnS2COneFormationState OneFormationState;
    /// <summary>Raised when the fleets that the player sent to support others changed.</summary>
    public OnS2CGetSupportArmy GetSupportArmy;
    /// <summary>Raised when the reinforcements in the player's city changed.</summary>
    public OnS2CGetAllReinforcesArmy GetReinforcesArmy;
    /// <summary>Raised when the alert (defence) formation changed.</summary>
    public OnS2CGetAlertFormation GetAlertFormation;
    /// <summary>Raised when the formations prepared for marching changed.</summary>
    public OnS2CGetPrepareFormation GetPrepareFormation;
    /// <summary>Raised with the answer to C2SIsFristPeaceTime: 1 while the first peace shield holds.</summary>
    public OnS2CIsFristPeaceTime IsFristPeaceTime;
    /// <summary>Raised with the alliance's rallies and defences (the hall of war).</summary>
    public OnHallWarAllianceMarches HallWarAllianceMarches;
    /// <summary>Raised with the ids of the mails that were deleted.</summary>
    public OnMailDeleteOnce MailDeleteOnce;
    /// <summary>Raised when a mail's reward was claimed.</summary>
    public OnS2CGetRewardRet MailGetRewardEvent;
    /// <summary>Raised with a mail that arrived.</summary>
    public OnMailNew MailNewEvent;
    /// <summary>Raised when a mail group that was asked for arrived.</summary>
    public OnMailList MailList;
    /// <summary>Raised with a mail that the player sent.</summary>
    public OnMailSend MailSend;
    /// <summary>Raised with the older mails of a group that were asked for.</summary>
    public OnMailListLoadMore MailListLoadMore;
    /// <summary>Raised with the pass-through argument that a purchase must carry.</summary>
    public OnS2CThroughArg S2CThroughArgEvent;
    /// <summary>Raised with the charge records after a purchase.</summary>
    public OnS2CchargeUpdate S2CchargeUpdateEvent;
    /// <summary>Raised with one pay bundle's reward condition: key the bundle id, value its state.</summary>
    public setRewardCNDSingle OnsetRewardCNDSingle;
    /// <summary>Raised with every pay bundle's reward condition.</summary>
    public setRewardCNDALL OnsetRewardCNDALL;

    /// <summary>Raised with the comment that was added to the player's alliance board.</summary>
    public Action<PBAllianceComment> ACommentAddResp;
    /// <summary>Raised with the research id whose level went up in the academy.</summary>
    public Action<int> AcademySkillUpdate;
    /// <summary>Raised with the activity times' server time (unix milliseconds).</summary>
    public Action<long> ActivityServerTimes;
    /// <summary>Raised when the ships in the barracks changed.</summary>
    public Action AllTroopUpdate;
    /// <summary>Raised when the number of applicants to the player's alliance changed.</summary>
    public Action AllianceApplianceCountUpdate;
    public Action AllianceApplyCountRespEvent;
    /// <summary>Raised when the applicants and invitations of the alliance arrived (AlliancesMgr.ApplicantsInvites).</summary>
    public Action AllianceApplyListResp;
    /// <summary>Raised with the alliance id that the player applied to.</summary>
    public Action<long> AllianceApplySuccess;
    public Action AllianceChangeLeaderSuccess;
    /// <summary>Raised when the alliance's members or their ranks changed.</summary>
    public Action AllianceChangeMember;
    public Action AllianceChangeNameSuccess;
    /// <summary>Raised with the members whose rank changed.</summary>
    public Action<List<S2CAllianceRankChange>> AllianceChangeRank;
    public Action AllianceChangeRecruitSuccess;
    /// <summary>Raised with alliance chat lines.</summary>
    public Action<PBChatRecord> AllianceChatUpdate;
    /// <summary>Raised with a page of an alliance's comment board.</summary>
    public Action<List<PBAllianceComment>> AllianceCommentResp;
    /// <summary>Raised when the player's alliance was dismissed.</summary>
    public Action AllianceDisMiss;
    /// <summary>Raised with the alliances that invited the player.</summary>
    public Action<List<PBAlliance>> AllianceGetInvitedMyApplyResp;
    /// <summary>Raised with the alliances that the player applied to.</summary>
    public Action<List<PBAlliance>> AllianceGetMyApplyResp;
    /// <summary>Raised when a help request left the alliance's list.</summary>
    public Action AllianceHelpTimeDeleteInfo;
    /// <summary>Raised with a help request that a member made.</summary>
    public Action<PBAllianceHelpInfo> AllianceHelpTimeNew;
    /// <summary>Raised when the player joined or created an alliance.</summary>
    public Action AllianceJoinOrCreate;
    /// <summary>Raised when the player left the alliance or was removed.</summary>
    public Action AllianceLeave;
    /// <summary>Raised when the alliance chat was cleared (the player left the alliance).</summary>
    public Action AllianceMessageClear;
    /// <summary>Raised when the count of invitations that the player sent changed.</summary>
    public Action AllianceMyInviteSendCount;
    /// <summary>Raised with the answer of an operation by a player outside an alliance.</summary>
    public Action<S2CAllianceOperate> AllianceNoInPlayerOpt;
    /// <summary>Raised when a new alliance gift arrived.</summary>
    public Action AllianceNoticeNewGift;
    /// <summary>Raised with the answer of an alliance operation.</summary>
    public Action<S2CAllianceOperate> AllianceOptResp;
    /// <summary>Raised with the comment that the player posted.</summary>
    public Action<PBAllianceComment> AlliancePostCommentSuccess;
    /// <summary>Raised with the most reinforcements that the player's city can take.</summary>
    public Action<S2CPlayerMaxReinforces> AllianceReinforceMax;
    /// <summary>Raised when the invitations that the player sent arrived.</summary>
    public Action AllianceSentListResp;
    /// <summary>Raised when an alliance's statistics arrived (AlliancesMgr.AllianceSummaryStats).</summary>
    public Action AllianceStatInfo;
    /// <summary>Raised with the item id bought in the alliance store.</summary>
    public Action<int> AllianceStoreItemBuy;
    /// <summary>Raised with the helps to the alliance tower: key the role, value the amount.</summary>
    public Action<List<PBIntLongKeyValue>> AllianceTowerResHelpEvent;
    public Action AllianceTowerResOptUpdateEvent;
    /// <summary>Raised when the alliance's rally and defence counts changed (AlliancesMgr.AllianceWarCount).</summary>
    public Action AllianceWarCountUpdate;
    /// <summary>Raised when the list of alliances to join arrived (AlliancesMgr.AllianceList).</summary>
    public Action AllicesList;
    /// <summary>Raised with the number of ships in the barracks: value the count.</summary>
    public Action<PBInt> BarrackRealCount;
    /// <summary>Raised with a ship type whose count in the barracks changed.</summary>
    public Action<S2CTroopInfo> BarracksTroopUpdate;
    /// <summary>Raised when the player's buffs changed (Game.BufferMgr).</summary>
    public Action BuffUpdate;
    /// <summary>Raised with the CVData id of a carrier that was added or sold.</summary>
    public Action<int> CVAddDeleteEvent;
    /// <summary>Raised when a carrier's skills were reset.</summary>
    public Action CVSkilResetUpdateEvent;
    /// <summary>Raised with a carrier's skill points: key the carrier, value the points.</summary>
    public Action<PBIntKeyValue> CVSkillPointUpdateEvent;
    /// <summary>Raised with a carrier, a skill and the skill's new level.</summary>
    public Action<int, int, int> CVSkillUpdateEvent;
    /// <summary>Raised when a screen's effect should stop.</summary>
    public Action CancleEffect;
    /// <summary>Raised when the player chose another language.</summary>
    public Action ChangeLanguageEvt;
    /// <summary>Raised with the number of unread private messages.</summary>
    public Action<int> ChangeMessageNum;
    public Action ChangeOnlineNum;
    /// <summary>Raised with the number of unread chat room messages.</summary>
    public Action<int> ChangeRoomMessageNum;
    /// <summary>Raised with the id of a chat room that was left or closed.</summary>
    public Action<PBLong> ChatRoomDeleteUpdate;
    public Action<S2CChatRoomInfo> ChatRoomUpdate;
    /// <summary>Raised with a chat line of the kingdom or private channel.</summary>
    public Action<PBChatMessage> ChatUpdate;
    public Action FriendBeiyaoqingUpdate;
    public Action<S2CFriendBlock> FriendBlockAdd;
    /// <summary>Raised with the role id taken off the block list.</summary>
    public Action<long> FriendBlockDelete;
    public Action<long> FriendDelete;
    public Action<S2CFriendInfo> FriendUpdate;
    /// <summary>Raised with the pay id of the offer that the full-screen offer button shows (-1 none).</summary>
    public Action<int> FullScreenEvt;
    public Action HeroExpUpdate;
    /// <summary>Raised when the store's products are known.</summary>
    public Action InitPayListEvt;
    public Action<PBChatRecord> KingdomChatUpdate;
    /// <summary>Raised with the main quest's progress.</summary>
    public Action<S2CMissionInfo> MainMissionRespEvt;
    /// <summary>Raised when the player's city moved on the world map.</summary>
    public Action MoveInWorld;
    /// <summary>Raised with a position that the player tracks.</summary>
    public Action<S2CTrackLocal> OnAddTrackingPositonEvt;
    public Action OnReloadWatchTowerEvt;
    /// <summary>Raised with the resource type whose amount changed.</summary>
    public Action<int> OnResourceUpdate;
    /// <summary>Raised when GameStartDays changed.</summary>
    public Action OnS2CGameStartDaysEvt;
    public Action<S2CWonderInfo> OnS2CShowWonderInfoEvt;
    public Action<S2CMarches> OnS2CWonderMarchsEvt;
    /// <summary>Raised with a watch tower entry (a march towards the player) that came or changed.</summary>
    public Action<S2CWatchInfo> OnUpdateWatchTowerInfoListEvt;
    /// <summary>Raised with a watch tower entry that went away.</summary>
    public Action<S2CWatchInfo> OnWatchTowerInfoRmEvt;
    /// <summary>Raised with the role id of a friend who came online or went offline.</summary>
    public Action<long> OnlineUpdate;
    /// <summary>Raised with another alliance's details.</summary>
    public Action<PBAlliance> OtherAllianceInfo;
    /// <summary>Raised with another alliance's members.</summary>
    public Action<S2CAllianceMemberList> OtherAllianceMemberInfo;
    /// <summary>Raised with another player's attributes.</summary>
    public Action<S2COtherAttbrInfo> OtherRoleDateInfo;
    /// <summary>Raised with another player's hero.</summary>
    public Action<S2CHeroInfo> OtherRoleHeroInfo;
    /// <summary>Raised when the player's total charged gold changed.</summary>
    public Action Pay_total_charge_gold;
    /// <summary>Raised when pirates attack the player.</summary>
    public Action PirateAttackEve;
    /// <summary>Raised when the player's boosts changed (Game.RoleBoostsBufferMgr).</summary>
    public Action RoleBoostsUpdateTo;
    /// <summary>Raised with a carrier that was built or upgraded.</summary>
    public Action<S2CAirCraftCarrier> S2CCVBuyAndUpEvt;
    public Action S2CCVBuyAndUpTimeEvt;
    /// <summary>Raised when the carrier pieces changed (Game.CVMgr.CVPieceList).</summary>
    public Action S2CCVPieceUpdateEvent;
    /// <summary>Raised with the CVData id of a carrier whose claims made (Game.CVMgr.CVReceiveList) changed.</summary>
    public Action<int> S2CCVReveiceEvent;
    /// <summary>Raised with a fight to show: arg1 the fight id.</summary>
    public Action<PBArg3> S2CFightScriptID;
    /// <summary>Raised with the CVData id of a carrier that the player got.</summary>
    public Action<int> S2CGetCVEvent;
    /// <summary>Raised when the alliance's gifts arrived.</summary>
    public Action S2CGetGiftsLaterEvent;
    /// <summary>Raised when the alliance's help requests arrived.</summary>
    public Action S2CGetHelpsLaterEvent;
    /// <summary>Raised when the alliance's members arrived.</summary>
    public Action S2CGetMemebersLaterEvent;
    /// <summary>Raised when the alliance tower's resource helps arrived.</summary>
    public Action S2CGetTowerResLaterEvent;
    /// <summary>Raised with a rally's point, id, count of joined fleets and type.</summary>
    public Action<int, int, int, int, int> S2CMaxRallyCountEvt;
    /// <summary>Raised with a purchase check: key the pay bundle, value the state.</summary>
    public delegate void OnS2CPayCheck(PBIntKeyValue info);
    public OnS2CPayCheck S2CPayCheckEvent;
    /// <summary>Raised with one of the player's marches that changed.</summary>
    public Action<PBMarchInfo> S2CPlayerMarchChangeEvt;
    /// <summary>Raised with a world tile whose building changed.</summary>
    public Action<PBRss> S2CWorldLandBuildingInfoEvt;
    /// <summary>Raised with the title id that was given.</summary>
    public Action<int> SetTitleSuccess;
    /// <summary>Raised to show or hide a screen's effect.</summary>
    public Action<bool> ShowEffect;
    /// <summary>Raised to show or hide the effects behind a window.</summary>
    public OnC2CShowWindowEffect ShowWindowEffect;
    /// <summary>Raised with the number of open panels whenever the world screen's panel stack changed.</summary>
    public Action<int> WorldMianRadioBtnStateEvt;
    /// <summary>Raised when the guide put the dock's buttons back.</summary>
    public Action ResetDockBtnsEvt;
    /// <summary>Raised when the mail groups or their newest mails changed (Game.MailMgr.MailGroupList).</summary>
    public Action MailGroupListEvt;
    /// <summary>Raised when the counts of mails changed.</summary>
    public Action MailCountEvt;
    /// <summary>Raised when the purchase limits were stored after a charge update.</summary>
    public OnS2CchargeUpdateAfter S2CchargeUpdateAfterEvent;
    /// <summary>Raised when the hero's level went up (and when level-ups held during a guide show).</summary>
    public Action HeroLevelUpdate;
    /// <summary>Raised when the activities changed.</summary>
    public Action UpdateActivity;
    /// <summary>Raised when the VIP time changed.</summary>
    public Action VIPTime;
    /// <summary>Raised when the VIP points changed.</summary>
    public Action VIPPoint;
    /// <summary>Raised when the player's gold changed.</summary>
    public OnGoldUpdate GoldUpdate;
    /// <summary>Raised when the player's carrier chips changed.</summary>
    public Action ChipUpdate;
    /// <summary>Raised when the player's total power changed (OldTotaPower holds the power before).</summary>
    public Action PowerUpdateEvent;
    /// <summary>Raised when the player's VIP level changed.</summary>
    public Action VIPLevel;
    /// <summary>Raised with the player's new avatar.</summary>
    public Action<string> HeadChange;
    /// <summary>Raised with the player's new name after the stronghold was renamed.</summary>
    public Action<string> StrongholdChangeName;
    /// <summary>Raised when the buffs were first known, so the buff buttons can show.</summary>
    public Action BufferInit;
    /// <summary>Raised with whether the account is bound (S2CBindInfo.is_bind).</summary>
    public Action<int> OnBindAccountEvent;
    /// <summary>Raised when the stronghold's level-up reward was taken.</summary>
    public Action LevelUpRewardSuccess;
    /// <summary>Raised with the quest type whose progress changed.</summary>
    public Action<int> UpdateQuestProgressEvt;
    /// <summary>Raised with the player's points in an event (answer to C2SEventInfo).</summary>
    public Action<S2CEventInfo> EventInfo;
    /// <summary>Raised with the past events of an event type (answer to C2SEventRecord).</summary>
    public Action<S2CEventRecords> EventRecord;
    /// <summary>Raised with an event's ranking (answer to C2SEventRank).</summary>
    public Action<S2CEventRanking> S2CEventRankHandle;
    /// <summary>Raised with an event's targets and rewards.</summary>
    public Action<S2CEventRewards> S2CEventRewardsHandle;
    /// <summary>Raised with the card of a player met in chat.</summary>
    public Action<S2CChaterInfo> chaterInfo;
    /// <summary>Raised when earlier lines of a chat room arrived (Game.ChatMgr.ChatList).</summary>
    public Action<S2CChatRoomRecord> ChatRoomMessageUpdate;
    /// <summary>Raised when earlier private lines with a friend arrived (Game.FriendMgr.FriendChatList).</summary>
    public Action<S2CFriendRecord> FriendMessageUpdate;
    /// <summary>Raised with a player who joined a chat room.</summary>
    public Action<PBChatMember> ChatRoomJoinNotice;
    /// <summary>Raised with the fleet that defends a city (answer to C2SAllianceReinforceDetail).</summary>
    public Action<S2CDefendWarshipFormation> DefendWarshipFormation;
    /// <summary>Raised with the marches that reinforce a city through its embassy.</summary>
    public Action<List<PBMarchInfo>> EmbassyReinforcesSuccess;
    /// <summary>Raised when the go-all-out switch changed (Game.DockMgr.GetGoAllOut).</summary>
    public Action GetGoAllOut;
    /// <summary>Raised when the automatic defence switch changed (Game.DockMgr.GetAutoDrfence).</summary>
    public Action GetAutoDefence;
    /// <summary>Raised with a world tile whose data changed.</summary>
    public Action<PBRss> S2CLandResChangeEvt;
    /// <summary>A fleet slot's wanted pirate changed (S2CPirateWanted; Game.PirateMgr holds it).</summary>
    public Action PirateWantedUpdateEvt;
    /// <summary>Raised with the wonder's tile when its state changed.</summary>
    public Action<PBRss> OnS2CMiracleChangeStateEvt;
    #endregion

    #region role state
    /// <summary>The player's role; null until the server sends it.</summary>
    public S2CRoleInfo ClientRoleInfo;
    /// <summary>The player's counters and switches by type (32 the total power, 208 a push switch ...).</summary>
    public Dictionary<int, long> RoleData = new Dictionary<int, long>();
    /// <summary>Days since the server opened.</summary>
    public int GameStartDays;
    /// <summary>4 after the connection to the server was lost.</summary>
    public int SocketState;
    public bool IsCityScene;
    /// <summary>Whether tips about the player's battles show.</summary>
    public bool IsShowBattaleTip;
    /// <summary>Whether the player is in the city or on the world map.</summary>
    public ESceneType SceneType;
    /// <summary>True while a reward window opened by a level-up is shown.</summary>
    public bool IsOpenByLevelUp;
    /// <summary>The player's total power before its last change.</summary>
    public long OldTotaPower;
    /// <summary>False while a reinforce-details answer is for the popup's own button (see WorldResInfo).</summary>
    public bool IsAllianceShipHelp;
    /// <summary>True when the reinforce details were asked for by a click on the ship-help button.</summary>
    public bool IsClickShipHelpBtn;
    /// <summary>True when the player's attributes were opened from the alliance.</summary>
    public bool IsAllianceToAttr;
    #endregion

    #region login state
    public bool CheckSocketServerIp;
    public bool EnterGameState;
    public bool _EnterGamed;
    public bool IsOnClickSwtichServer;
    public int SwitchServerId;
    /// <summary>0: a device account that is not bound; otherwise a bound or own account.</summary>
    public int IsBind;
    public int LastLoginServerId;
    /// <summary>Server id to role id, for the servers where the account has a role.</summary>
    public Dictionary<int, long> HavaRoleId = new Dictionary<int, long>();
    public List<PBServerInfo> ServerList = new List<PBServerInfo>();
    public string User_Account = string.Empty;
    public string RoleName = string.Empty;
    public string Rolepwd = string.Empty;
    public string devicecode = string.Empty;
    public string deviceType = string.Empty;
    public string deviceToken = string.Empty;
    public long RoleId;
    public string PlayerName = string.Empty;

    /// <summary>
    /// The server picked in the list is the one that entering the game goes to.
    /// </summary>
    public int _ServerID
    {
        get { return LastLoginServerId; }
        set { LastLoginServerId = value; }
    }
    #endregion

    public static long GetServerTimeMs()
    {
        return (long)serverTimeMs;
    }

    public static void UpdateLocalServerTime(float deltaTime)
    {
        serverTimeMs += deltaTime * 1000.0;
    }

    /// <summary>
    /// Shows an error text in a message box with one button.
    /// </summary>
    public static void S2CErrorBox(string text)
    {
        new MessageCase().ShowSingleBtn(text, null);
    }

    /// <summary>
    /// A screen reached a point where the freshman guide may go on: raises Guide.
    /// </summary>
    public static void C2CGuide()
    {
        if (Instance.Guide != null)
        {
            Instance.Guide();
        }
    }

    public static void C2CShowEffect(bool show)
    {
        if (Instance.ShowEffect != null)
        {
            Instance.ShowEffect(show);
        }
    }

    public static void C2CShowWindowEffect(bool show)
    {
        if (Instance.ShowWindowEffect != null)
        {
            Instance.ShowWindowEffect(show);
        }
    }

    /// <summary>
    /// The guide put the dock's buttons back where they belong: raises ResetDockBtnsEvt.
    /// </summary>
    public static void C2CResetDockBtns()
    {
        if (Instance.ResetDockBtnsEvt != null)
        {
            Instance.ResetDockBtnsEvt();
        }
    }

    /// <summary>
    /// The world screen's panel stack changed to count open panels: raises WorldMianRadioBtnStateEvt.
    /// </summary>
    public static void LocalWorldMianRadioBtnState(int count)
    {
        if (Instance.WorldMianRadioBtnStateEvt != null)
        {
            Instance.WorldMianRadioBtnStateEvt(count);
        }
    }

    /// <summary>
    /// The alliance's comment board was opened: the comments that came since count as read.
    /// </summary>
    public static void LocalOpenAllianceComments()
    {
        if (AlliancesMgr != null)
        {
            AlliancesMgr.NewCommentCount = 0;
        }
    }

    /// <summary>
    /// The city's buildings changed on the client (a building unlocked by itself): raises MainCityDataEvt.
    /// </summary>
    public static void MonitorMainCityData()
    {
        if (Instance.MainCityDataEvt != null)
        {
            Instance.MainCityDataEvt();
        }
    }

    /// <summary>
    /// A unix time in milliseconds written with a .NET date format ("HH:mm:ss", "yy/MM/dd"), in
    /// server time (UTC).
    /// </summary>
    public static string FormatTime(long unixMs, string format)
    {
        return DateTimeOffset.FromUnixTimeMilliseconds(unixMs).UtcDateTime.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Puts the mails of a group back in their shown order (MailCompare) after one was added or changed.
    /// </summary>
    public static void SortTable(int groupId, long argId)
    {
        if (MailMgr == null || !MailMgr.CheckGroupListContainKey(groupId, argId))
        {
            return;
        }
        MailGroupInfo group = MailMgr.MailGroupList[MailMgr.GetGroupKey(groupId, argId)];
        group.GroupMail.mails.Sort(new AllianceSummaryStatsSort().MailCompare);
    }

    /// <summary>The mail groups arrived (Game.MailMgr.MailGroupList).</summary>
    public static void S2CMailGroupList()
    {
        if (Instance.MailGroupListEvt != null)
        {
            Instance.MailGroupListEvt();
        }
    }

    /// <summary>More mail groups arrived.</summary>
    public static void S2CMailGroupLoadMore(S2CTypeMail groups)
    {
        if (Instance.MailGroupListEvt != null)
        {
            Instance.MailGroupListEvt();
        }
    }

    /// <summary>A new mail made or changed its group.</summary>
    public static void S2CMailGroupNew()
    {
        if (Instance.MailGroupListEvt != null)
        {
            Instance.MailGroupListEvt();
        }
    }

    /// <summary>The counts of mails in the groups changed.</summary>
    public static void S2CMailInGroupCount()
    {
        if (Instance.MailCountEvt != null)
        {
            Instance.MailCountEvt();
        }
    }

    /// <summary>The counts of unread mails changed (MailMgr.InboxCount, ReportsCount).</summary>
    public static void S2CMailGroupInitCount()
    {
        if (Instance.MailCountEvt != null)
        {
            Instance.MailCountEvt();
        }
    }

    /// <summary>A group's newest mail changed.</summary>
    public static void UpdateGroupListInfo(S2CMaillInfo info)
    {
        if (Instance.MailGroupListEvt != null)
        {
            Instance.MailGroupListEvt();
        }
    }

    /// <summary>A mail was opened (read).</summary>
    public static void S2CMailOpen(S2CMaillInfo info)
    {
        if (Instance.MailGroupListEvt != null)
        {
            Instance.MailGroupListEvt();
        }
    }

    /// <summary>A mail of the group was read.</summary>
    public static void OpenMailInGroupList(int groupId, long argId)
    {
        if (Instance.MailGroupListEvt != null)
        {
            Instance.MailGroupListEvt();
        }
    }

    public static void S2CMailListLoadMore(S2CGroupMail group)
    {
        if (Instance.MailListLoadMore != null)
        {
            Instance.MailListLoadMore(group);
        }
    }

    public static void S2CMailNew(S2CMaillInfo info)
    {
        if (Instance.MailNewEvent != null)
        {
            Instance.MailNewEvent(info);
        }
    }

    public static void S2CMailSend(S2CMaillInfo info)
    {
        if (Instance.MailSend != null)
        {
            Instance.MailSend(info);
        }
    }

    /// <summary>
    /// MailMgr marked a mail's reward taken (the windows call it from MailGetRewardEvent, so that
    /// event is raised by the server's answer, not here): the mail lists show it.
    /// </summary>
    public static void S2CGetRewardSuccess()
    {
        if (Instance.MailGroupListEvt != null)
        {
            Instance.MailGroupListEvt();
        }
    }

    public static void S2CMailDeleteOnce(PBLongs ids)
    {
        if (Instance.MailDeleteOnce != null)
        {
            Instance.MailDeleteOnce(ids);
        }
    }

    /// <summary>
    /// The purchase limits were stored after a charge update: raises S2CchargeUpdateAfterEvent.
    /// </summary>
    public static void S2CchargeUpdateAfterDelete()
    {
        if (Instance.S2CchargeUpdateAfterEvent != null)
        {
            Instance.S2CchargeUpdateAfterEvent();
        }
    }

    public static void MonitorS2CWound()
    {
        if (Instance.S2CWoundEvt != null)
        {
            Instance.S2CWoundEvt();
        }
    }

    public static void OnS2CRankings()
    {
        if (Instance.OnS2CRankingEvt != null)
        {
            Instance.OnS2CRankingEvt();
        }
    }

    public static void OnS2CRankingDetail()
    {
        if (Instance.OnS2CRankingDetailEvt != null)
        {
            Instance.OnS2CRankingDetailEvt();
        }
    }

    public static void OnS2CUserRanking()
    {
        if (Instance.OnS2CUserRankingEvt != null)
        {
            Instance.OnS2CUserRankingEvt();
        }
    }

    public static void S2COnPayReward()
    {
        if (Instance.OnPayRewardEvt != null)
        {
            Instance.OnPayRewardEvt();
        }
    }

    public static void S2CMonthReward()
    {
        if (Instance.OnS2CMonthRewardEvt != null)
        {
            Instance.OnS2CMonthRewardEvt();
        }
    }

    /// <summary>
    /// The player's total power (RoleData 32); 0 before the server sent it.
    /// </summary>
    public long GetTotalPower()
    {
        long power;
        RoleData.TryGetValue(32, out power);
        return power;
    }

    /// <summary>
    /// Shows a tab button as selected (index 0) or not (index 1): a selected button's labels are
    /// white and opaque; the others' labels are dim brown with the alpha id (of 255).
    /// </summary>
    public void ChangeRadioButton(int index, GameObject buttons, int id = 120)
    {
        Color color = index == 0 ? Color.white : new Color(144 / 255f, 122 / 255f, 71 / 255f, id / 255f);
        foreach (UILabel label in buttons.GetComponentsInChildren<UILabel>(true))
        {
            label.color = color;
        }
    }

    /// <summary>
    /// Shows a tab button and its label as selected (mode 0) or not (mode 1); a button that is not
    /// selected shows grey.
    /// </summary>
    public void ChangeRaidoBtnState(int mode, GameObject button, UILabel label)
    {
        Color color = mode == 0 ? Color.white : Color.gray;
        foreach (UISprite sprite in button.GetComponentsInChildren<UISprite>(true))
        {
            sprite.color = color;
        }
        if (label != null)
        {
            label.color = mode == 0 ? Color.white : new Color(144 / 255f, 122 / 255f, 71 / 255f);
        }
    }

    /// <summary>
    /// Asks the server for its time for the activities; the answer raises ActivityServerTimes.
    /// </summary>
    public void GetActivityServerTime_bw()
    {
        waitingActivityTime = true;
        ClientNetWork.Send(new C2SServerTime());
    }

    /// <summary>
    /// Shows a tab button as selected (mode 0) or not (mode 1): its labels turn white or dim
    /// brown, and the count background and resource icon beside it, when given, bright or grey.
    /// </summary>
    public void ChangResItemRadioButton(int mode, GameObject button, UISprite numBg, UISprite resSpr)
    {
        Color labelColor = mode == 0 ? Color.white : new Color(144 / 255f, 122 / 255f, 71 / 255f);
        Color spriteColor = mode == 0 ? Color.white : Color.gray;
        foreach (UILabel label in button.GetComponentsInChildren<UILabel>(true))
        {
            label.color = labelColor;
        }
        if (numBg != null)
        {
            numBg.color = spriteColor;
        }
        if (resSpr != null)
        {
            resSpr.color = spriteColor;
        }
    }

    public void InitGameClient()
    {
        ClientNetWork.DefaultConnected = () =>
        {
            if (CreatSessionSuccess != null)
            {
                CreatSessionSuccess();
            }
        };
        FunPlus_SDK.OnLoginSuccess = userId => GameSendMsg.DeviceCodeGameLogin(1, userId);
        FunPlus_SDK.OnLogout = LogoutToLogin;
        FunPlus_SDK.OnUserCenter = () => WorldUIMain.Instance.OpenWindows("Prefabs/Pay/AccountUI", false);
        FunPlus_SDK.OnProducts = SetPayProducts;
    }

    /// <summary>
    /// The payment SDK's products (goods id, price in micros of a US dollar) become the store's products.
    /// </summary>
    private void SetPayProducts(Dictionary<string, long> products)
    {
        payProducts.Clear();
        foreach (KeyValuePair<string, long> product in products)
        {
            Product_Pay pay = new Product_Pay();
            pay.SetProductID(product.Key);
            pay.SetPrice(product.Value);
            pay.SetPrice_amount_micros(string.Format(CultureInfo.InvariantCulture, "US${0:0.00}", product.Value / 1000000m));
            pay.SetPrice_currency_code("USD");
            payProducts.Add(pay);
        }
    }

    /// <summary>
    /// The sign-in SDK logged the player out: the game leaves the server and goes back to the login
    /// screen, as a switch of a bound account does.
    /// </summary>
    private void LogoutToLogin()
    {
        _EnterGamed = false;
        ClearLocalData_bw();
        GC.Collect();
        InitGame_bw();
        GameSendMsg.LoginOut();
        Application.LoadLevel("Login");
    }

    public void InitBaseData()
    {
        ExlDataMgr.GetDataByName("Text");
    }

    public void InitBaseGame_bw()
    {
        AndroidBackBtnMgr = new AndroidBackBtnMgr();
        CheckVersionMgr = new CheckVersionMgr();
    }

    /// <summary>
    /// Makes the managers of one game session; called every frame while connecting, so it only
    /// makes what is missing.
    /// </summary>
    public void InitGame_bw()
    {
        if (QuestMgr == null)
        {
            QuestMgr = new QuestMgr();
            CityMgr = new CityMgr();
            MyMarchListMgr = new MyMarchListMgr();
            AlliancesMgr = new AlliancesMgr();
            CVMgr = new CVMgr();
            DockMgr = new DockMgr();
            HospitalMgr = new HospitalMgr();
            ItemsMgr = new ItemsMgr();
            LocalResMgr = new LocalResMgr();
            PirateMgr = new PirateMgr();
            QueTimeMgr = new QueTimeMgr();
            RoleBoostsBufferMgr = new RoleBoostsBufferMgr();
            RoleBoostsMgr = new RoleBoostsMgr();
            AcademyMgr = new AcademyMgr();
            ActivityMgr = new ActivityMgr();
            AirPlaneMgr = new AirPlaneMgr();
            BarrackMgr = new BarrackMgr();
            BufferMgr = new BufferMgr();
            ChatMgr = new ChatMgr();
            ClientControlMgr = new ClientControlMgr();
            DayCountMgr = new DayCountMgr();
            FreshmanGuideMgr = new FreshmanGuideMgr();
            FriendMgr = new FriendMgr();
            MailMgr = new MailMgr();
            MiracleMgr = new MiracleMgr();
            PayMsg = new PayMgr();
            PayMsg.payItemList = payProducts;
            PopupControlMgr = new PopupControlMgr();
            VIPMgr = new VIPMgr();
            WarshipAcademyMgr = new WarshipAcademyMgr();
            RankingMgr = new RankingMgr();
            FleetCardMgr = new FleetCardMgr();
            HideOrShowMgr = new HideOrShowMgr();
        }
    }

    public void ClearLocalData_bw()
    {
        QuestMgr = null;
        CityMgr = null;
        MyMarchListMgr = null;
        AlliancesMgr = null;
        CVMgr = null;
        DockMgr = null;
        HospitalMgr = null;
        ItemsMgr = null;
        LocalResMgr = null;
        PirateMgr = null;
        QueTimeMgr = null;
        RoleBoostsBufferMgr = null;
        RoleBoostsMgr = null;
        AcademyMgr = null;
        ActivityMgr = null;
        AirPlaneMgr = null;
        BarrackMgr = null;
        BufferMgr = null;
        BufferMgr.itemUserBuff.Clear();
        ChatMgr = null;
        ClientControlMgr = null;
        DayCountMgr = null;
        FreshmanGuideMgr = null;
        FriendMgr = null;
        MailMgr = null;
        MiracleMgr = null;
        PayMsg = null;
        PopupControlMgr = null;
        VIPMgr = null;
        WarshipAcademyMgr = null;
        RankingMgr = null;
        FleetCardMgr = null;
        HideOrShowMgr = null;
        S2CFightResult = null;
        ClientRoleInfo = null;
        RoleData.Clear();
        ServerList.Clear();
        HavaRoleId.Clear();
        EnterGameState = false;
        dataInited = false;
    }

    /// <summary>
    /// Loads every data table, reporting the progress, then raises ExlDataInitEndEvt.
    /// </summary>
    public void InitData_bw()
    {
        for (int i = 0; i < ExlDataMgr.TableNames.Length; i++)
        {
            ExlDataMgr.GetDataByName(ExlDataMgr.TableNames[i]);
            if (SetProgressEvent != null)
            {
                SetProgressEvent((i + 1f) / ExlDataMgr.TableNames.Length, string.Empty);
            }
        }
        dataInited = true;
        if (ExlDataInitEndEvt != null)
        {
            ExlDataInitEndEvt();
        }
    }

    /// <summary>True once InitData_bw has loaded the tables: a later version check has nothing to load.</summary>
    private bool dataInited;

    /// <summary>
    /// Asks the server for its time; the answer raises GamePing.
    /// </summary>
    public void GetServerTimes()
    {
        ClientNetWork.Send(new C2SServerTime());
    }

    public void Update()
    {
        ClientNetWork.Update(Handle);
        if (HospitalMgr != null)
        {
            HospitalMgr.Update();
        }
        if (LocalResMgr != null)
        {
            LocalResMgr.Update();
        }
        if (QueTimeMgr != null)
        {
            QueTimeMgr.Update();
        }
    }

    private void Handle(object message)
    {
        if (message is S2CCheckVersion)
        {
            OnCheckVersion((S2CCheckVersion)message);
        }
        else if (message is S2CLogin)
        {
            OnLogin((S2CLogin)message);
        }
        else if (message is S2CEnterServer)
        {
            OnEnterServer((S2CEnterServer)message);
        }
        else if (message is S2CEnterGame)
        {
            OnEnterGame((S2CEnterGame)message);
        }
        else if (message is S2CServerTime)
        {
            serverTimeMs = ((S2CServerTime)message).server_time;
            if (GamePing != null)
            {
                GamePing();
            }
            if (waitingActivityTime)
            {
                waitingActivityTime = false;
                if (ActivityServerTimes != null)
                {
                    ActivityServerTimes(((S2CServerTime)message).server_time);
                }
            }
        }
        else if (message is S2CRoleInfo)
        {
            OnRoleInfo((S2CRoleInfo)message);
        }
        else if (message is S2CRoleData)
        {
            OnRoleData((S2CRoleData)message);
        }
        else if (message is S2CItemUpdate)
        {
            OnItemUpdate((S2CItemUpdate)message);
        }
        else if (message is S2CItemBuy)
        {
            LittleLoading.Close();
            if (ItemBuySuccess != null)
            {
                ItemBuySuccess(((S2CItemBuy)message).item_id);
            }
        }
        else if (message is S2CTroop)
        {
            if (HospitalMgr != null)
            {
                HospitalMgr.Init((S2CTroop)message);
            }
        }
        else if (message is S2CKingID)
        {
            World.Instance.KingRoleId = ((S2CKingID)message).role_id;
        }
        else if (message is S2CWonderSeeScore)
        {
            if (S2CWONDER_SEE_SCORE_Event != null)
            {
                S2CWONDER_SEE_SCORE_Event(((S2CWonderSeeScore)message).score);
            }
        }
        else if (message is net_pb.S2CFightResult)
        {
            // The fight the player asked to see: the battle scene plays it.
            S2CFightResult = (net_pb.S2CFightResult)message;
            IsCityScene = false;
            Singleton<LoadingMgr>.Instance.NextScene = "BattleScene";
            Application.LoadLevel("Loading");
        }
        else if (!HandleCity(message) && !HandleAlliance(message) && !HandleMail(message) && !HandleFleet(message))
        {
            HandleOther(message);
        }
    }

    /// <summary>
    /// Mail: Game.MailMgr keeps the groups and raises the mail events.
    /// </summary>
    private bool HandleMail(object message)
    {
        if (MailMgr == null)
        {
            return message is S2CTypeMail || message is S2CGroupMail || message is S2CMaillInfo || message is S2CMailNoReadNum
                || message is S2CMailDeleted || message is S2CMailLoadMore || message is S2CMailSent || message is S2CMailReward
                || message is C2SMailGroupsDelete || message is S2CMailOpened || message is S2CMailGroupNum || message is S2CShareMail;
        }
        if (message is S2CTypeMail)
        {
            MailMgr.S2CMailGroupListInit((S2CTypeMail)message);
        }
        else if (message is S2CGroupMail)
        {
            LittleLoading.Close();
            MailMgr.S2CMailList((S2CGroupMail)message);
            if (MailList != null)
            {
                MailList();
            }
        }
        else if (message is S2CMaillInfo)
        {
            MailMgr.MailGroupNew((S2CMaillInfo)message);
        }
        else if (message is S2CMailNoReadNum)
        {
            MailMgr.MailGroupNotCountInit((S2CMailNoReadNum)message);
        }
        else if (message is S2CMailDeleted)
        {
            LittleLoading.Close();
            MailMgr.MailDeleteUpdate(((S2CMailDeleted)message).ids);
        }
        else if (message is S2CMailLoadMore)
        {
            LittleLoading.Close();
            MailMgr.S2CMailListLoadMore(((S2CMailLoadMore)message).group);
        }
        else if (message is S2CMailSent)
        {
            LittleLoading.Close();
            MailMgr.S2CNewMailList(((S2CMailSent)message).mail);
        }
        else if (message is S2CMailReward)
        {
            LittleLoading.Close();
            // The open mail window takes the reward into MailMgr (GetRewardUpdateState).
            if (MailGetRewardEvent != null)
            {
                MailGetRewardEvent();
            }
        }
        else if (message is C2SMailGroupsDelete)
        {
            MailMgr.S2CMailGroupDeleteUpdate((C2SMailGroupsDelete)message);
            S2CMailGroupList();
        }
        else if (message is S2CMailOpened)
        {
            MailMgr.S2CMailOpenStateUpdate(((S2CMailOpened)message).mail);
        }
        else if (message is S2CShareMail)
        {
            MailMgr.OpenShareMail(((S2CShareMail)message).mail);
        }
        else if (message is S2CMailGroupNum)
        {
            S2CMailNoReadNum counts = new S2CMailNoReadNum();
            counts.entry = ((S2CMailGroupNum)message).entry;
            MailMgr.MailGroupCountInit(counts);
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The city: its buildings, queues, ships and buffs.
    /// </summary>
    private bool HandleCity(object message)
    {
        if (message is S2CMainCityInfo)
        {
            if (CityMgr != null)
            {
                CityMgr.MainCityInfo = (S2CMainCityInfo)message;
            }
            MonitorMainCityData();
        }
        else if (message is S2CBuildingInfo)
        {
            // The answer to a build, upgrade or demolish request that a loading overlay waits for.
            LittleLoading.Close();
            if (CityMgr == null)
            {
                return true;
            }
            S2CBuildingInfo info = CityMgr.UpdateBuilding((S2CBuildingInfo)message);
            if (ResUpdateEvt != null)
            {
                ResUpdateEvt(info);
            }
            MonitorMainCityData();
        }
        else if (message is S2CQueueTimes)
        {
            if (QueTimeMgr != null)
            {
                foreach (PBQueueTimeInfo info in ((S2CQueueTimes)message).queues)
                {
                    QueTimeMgr.UpdateQueue(info);
                }
            }
        }
        else if (message is S2CQueueTimeFinish)
        {
            if (QueTimeMgr != null)
            {
                QueTimeMgr.FinishQueue(((S2CQueueTimeFinish)message).type, ((S2CQueueTimeFinish)message).index);
            }
        }
        else if (message is S2CQueueItemTime)
        {
            if (QueTimeMgr != null)
            {
                QueTimeMgr.ItemTime = ((S2CQueueItemTime)message).item_time;
            }
            if (QueueItemTimeUpdate != null)
            {
                QueueItemTimeUpdate();
            }
        }
        else if (message is S2CBarrackTroops)
        {
            if (BarrackMgr == null)
            {
                return true;
            }
            BarrackMgr.UpdateTroops(((S2CBarrackTroops)message).troops);
            foreach (S2CTroopInfo troop in ((S2CBarrackTroops)message).troops)
            {
                if (BarracksTroopUpdate != null)
                {
                    BarracksTroopUpdate(troop);
                }
            }
            if (AllTroopUpdate != null)
            {
                AllTroopUpdate();
            }
        }
        else if (message is S2CBuffs)
        {
            if (BufferMgr != null)
            {
                BufferMgr.Init(((S2CBuffs)message).buffs);
            }
            if (BuffUpdate != null)
            {
                BuffUpdate();
            }
        }
        else if (message is S2CRoleBoosts)
        {
            if (RoleBoostsBufferMgr != null)
            {
                RoleBoostsBufferMgr.Init(((S2CRoleBoosts)message).boosts);
            }
            if (RoleBoostsUpdateTo != null)
            {
                RoleBoostsUpdateTo();
            }
        }
        else if (message is S2CAirCraftCarrier)
        {
            if (CVMgr != null)
            {
                CVMgr.UpdateCV((S2CAirCraftCarrier)message);
            }
            if (S2CCVInfoUpdateEvent != null)
            {
                S2CCVInfoUpdateEvent((S2CAirCraftCarrier)message);
            }
            if (CVSkillPointUpdateEvent != null)
            {
                CVSkillPointUpdateEvent(new PBIntKeyValue { key = ((S2CAirCraftCarrier)message).produceId, value = ((S2CAirCraftCarrier)message).skillPoint });
            }
        }
        else if (message is S2CResetCVSkill)
        {
            if (CVSkilResetUpdateEvent != null)
            {
                CVSkilResetUpdateEvent();
            }
        }
        else if (message is S2CAcademySkills)
        {
            if (AcademyMgr != null)
            {
                AcademyMgr.AcademySkillList = ((S2CAcademySkills)message).skills;
            }
        }
        else if (message is S2CCVPieces)
        {
            CVMgr.CVPieceList.Clear();
            foreach (PBIntKeyValue piece in ((S2CCVPieces)message).pieces)
            {
                CVMgr.CVPieceList[piece.key] = piece.value;
            }
            if (S2CCVPieceUpdateEvent != null)
            {
                S2CCVPieceUpdateEvent();
            }
        }
        else if (message is S2CGetCV)
        {
            int infoId = ((S2CGetCV)message).info_id;
            if (CVAddDeleteEvent != null)
            {
                CVAddDeleteEvent(infoId);
            }
            if (S2CGetCVEvent != null)
            {
                S2CGetCVEvent(infoId);
            }
        }
        else if (message is S2CCVReveice)
        {
            S2CCVReveice reveice = (S2CCVReveice)message;
            CVMgr.CVReceiveList.RemoveAll(r => r.key == reveice.info_id);
            CVMgr.CVReceiveList.Add(new PBIntKeyValue { key = reveice.info_id, value = reveice.num });
            if (S2CCVReveiceEvent != null)
            {
                S2CCVReveiceEvent(reveice.info_id);
            }
        }
        else if (message is S2CGetPlane)
        {
            ClientRoleInfo.planeInfo = ((S2CGetPlane)message).planeInfo;
            if (GetPlane != null)
            {
                GetPlane();
            }
        }
        else if (message is S2CCVSkills)
        {
            S2CCVSkills skills = (S2CCVSkills)message;
            CVMgr.CVSkillDic[skills.produceId] = skills.skills;
        }
        else if (message is S2CAirCraftCarrierDelete)
        {
            int produceId = ((S2CAirCraftCarrierDelete)message).produceId;
            S2CAirCraftCarrier sold = CVMgr.GetCV(produceId);
            if (sold != null)
            {
                CVMgr.CVInfoList.Remove(sold);
                CVMgr.IsDeleteCV = true;
                if (CVAddDeleteEvent != null)
                {
                    CVAddDeleteEvent(sold.infoId);
                }
            }
        }
        else if (message is S2CNewGuide)
        {
            if (FreshmanGuideMgr != null)
            {
                FreshmanGuideMgr.Init(((S2CNewGuide)message).guides);
            }
        }
        else if (message is S2CDailyMissionInfo)
        {
            QuestMgr.UpdateDailyQuest((S2CDailyMissionInfo)message);
        }
        else if (message is S2CMissionInfo)
        {
            if (MainMissionRespEvt != null)
            {
                MainMissionRespEvt((S2CMissionInfo)message);
            }
        }
        else if (message is S2CGameStartDays)
        {
            GameStartDays = ((S2CGameStartDays)message).days;
            if (OnS2CGameStartDaysEvt != null)
            {
                OnS2CGameStartDaysEvt();
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The player's alliance and the alliances that the screens asked about.
    /// </summary>
    private bool HandleAlliance(object message)
    {
        if (message is S2CAllianceInfo)
        {
            OnAllianceInfo(((S2CAllianceInfo)message).alliance);
        }
        else if (message is S2CAlliancePart)
        {
            OnAlliancePart((S2CAlliancePart)message);
        }
        else if (message is S2CAllianceList)
        {
            LittleLoading.Close();
            if (AlliancesMgr != null)
            {
                AlliancesMgr.AllianceList = ((S2CAllianceList)message).alliances;
            }
            if (AllicesList != null)
            {
                AllicesList();
            }
        }
        else if (message is S2CAllianceApplyList)
        {
            LittleLoading.Close();
            if (AlliancesMgr != null)
            {
                AlliancesMgr.ApplicantsInvites = ((S2CAllianceApplyList)message).players;
            }
            if (AllianceApplyListResp != null)
            {
                AllianceApplyListResp();
            }
        }
        else if (message is S2CAllianceMyApplyList)
        {
            LittleLoading.Close();
            S2CAllianceMyApplyList list = (S2CAllianceMyApplyList)message;
            if (list.type == 1 && AllianceGetMyApplyResp != null)
            {
                AllianceGetMyApplyResp(list.alliances);
            }
            else if (list.type == 2 && AllianceGetInvitedMyApplyResp != null)
            {
                AllianceGetInvitedMyApplyResp(list.alliances);
            }
        }
        else if (message is S2CAllianceOperate)
        {
            LittleLoading.Close();
            S2CAllianceOperate opt = (S2CAllianceOperate)message;
            if (opt.opt_type == (int)PBAllianceOptType.ALLIANCE_OPT_DISMISS && AllianceDisMiss != null)
            {
                AllianceDisMiss();
            }
            if (opt.no_player == 1)
            {
                if (AllianceNoInPlayerOpt != null)
                {
                    AllianceNoInPlayerOpt(opt);
                }
            }
            else if (AllianceOptResp != null)
            {
                AllianceOptResp(opt);
            }
        }
        else if (message is S2COtherAlliance)
        {
            LittleLoading.Close();
            if (OtherAllianceInfo != null)
            {
                OtherAllianceInfo(((S2COtherAlliance)message).alliance);
            }
        }
        else if (message is S2CAllianceMemberList)
        {
            LittleLoading.Close();
            if (OtherAllianceMemberInfo != null)
            {
                OtherAllianceMemberInfo((S2CAllianceMemberList)message);
            }
        }
        else if (message is S2CAllianceStat)
        {
            LittleLoading.Close();
            if (AlliancesMgr != null)
            {
                AlliancesMgr.AllianceSummaryStats.Clear();
                foreach (PBIntLongKeyValue stat in ((S2CAllianceStat)message).stats)
                {
                    AlliancesMgr.AllianceSummaryStats[stat.key] = stat.value;
                }
                AlliancesMgr.AllianceRanking.Clear();
                foreach (PBIntKeyValue rank in ((S2CAllianceStat)message).rankings)
                {
                    AlliancesMgr.AllianceRanking[rank.key] = rank.value;
                }
            }
            if (AllianceStatInfo != null)
            {
                AllianceStatInfo();
            }
        }
        else if (message is S2CAllianceMarches)
        {
            if (HallWarAllianceMarches != null)
            {
                HallWarAllianceMarches((S2CAllianceMarches)message);
            }
        }
        else if (message is S2CAllianceJoin)
        {
            S2CAllianceJoin join = (S2CAllianceJoin)message;
            if (!Failed(join.result) && join.applied == 1 && AllianceApplySuccess != null)
            {
                AllianceApplySuccess(join.alliance_id);
            }
        }
        else if (message is S2CAllianceCommentList)
        {
            LittleLoading.Close();
            S2CAllianceCommentList board = (S2CAllianceCommentList)message;
            if (AlliancesMgr != null && board.alliance_id == AlliancesMgr.AllianceInfo.id)
            {
                AlliancesMgr.AllianceInfo.total_comment_count = board.total;
            }
            if (AllianceCommentResp != null)
            {
                AllianceCommentResp(board.comments);
            }
        }
        else if (message is S2CAlliancePostComment)
        {
            S2CAlliancePostComment post = (S2CAlliancePostComment)message;
            if (!Failed(post.result))
            {
                if (AlliancePostCommentSuccess != null)
                {
                    AlliancePostCommentSuccess(post.comment);
                }
                if (ACommentAddResp != null)
                {
                    ACommentAddResp(post.comment);
                }
            }
        }
        else if (message is S2CAllianceBuyItem)
        {
            S2CAllianceBuyItem buy = (S2CAllianceBuyItem)message;
            if (!Failed(buy.result))
            {
                if (ClientRoleInfo != null)
                {
                    ClientRoleInfo.loyalty = buy.loyalty;
                }
                if (AllianceStoreItemBuy != null)
                {
                    AllianceStoreItemBuy(buy.item_id);
                }
            }
        }
        else if (message is S2CAllianceHelpTime)
        {
            S2CAllianceHelpTime help = (S2CAllianceHelpTime)message;
            if (ClientRoleInfo != null)
            {
                ClientRoleInfo.loyalty = help.loyalty;
            }
            if (DayCountMgr != null)
            {
                DayCountMgr.DayCount[1] = help.day_loyalty;
            }
            if (AlliancesMgr != null && AlliancesMgr.AllianceState)
            {
                AlliancesMgr.AllianceInfo.helps = help.helps;
            }
            if (AllianceHelpTimeDeleteInfo != null)
            {
                AllianceHelpTimeDeleteInfo();
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The player's alliance changed: joining raises AllianceJoinOrCreate, leaving (no alliance
    /// any more) AllianceLeave and AllianceMessageClear.
    /// </summary>
    private void OnAllianceInfo(PBAlliance alliance)
    {
        if (AlliancesMgr == null)
        {
            return;
        }
        bool wasIn = AlliancesMgr.AllianceState;
        PBAlliance before = AlliancesMgr.AllianceInfo;
        AlliancesMgr.AllianceInfo = alliance != null ? alliance : new PBAlliance();
        if (wasIn && AlliancesMgr.AllianceState)
        {
            OnAllianceChanged(before, AlliancesMgr.AllianceInfo);
        }
        if (!wasIn && AlliancesMgr.AllianceState)
        {
            if (AllianceJoinOrCreate != null)
            {
                AllianceJoinOrCreate();
            }
        }
        else if (wasIn && !AlliancesMgr.AllianceState)
        {
            if (AllianceLeave != null)
            {
                AllianceLeave();
            }
            if (AllianceMessageClear != null)
            {
                AllianceMessageClear();
            }
        }
        else if (AllianceChangeMember != null)
        {
            AllianceChangeMember();
        }
    }

    /// <summary>
    /// The player's alliance came again: raises AllianceChangeRank with the members whose rank
    /// changed, AllianceChangeLeaderSuccess for a new leader, AllianceChangeRecruitSuccess when
    /// recruiting opened or closed, AllianceApplianceCountUpdate when the applicants changed.
    /// </summary>
    private void OnAllianceChanged(PBAlliance before, PBAlliance now)
    {
        List<S2CAllianceRankChange> changes = new List<S2CAllianceRankChange>();
        foreach (PBAllianceMember member in now.members)
        {
            PBAllianceMember old = before.members.Find(m => m.role_id == member.role_id);
            if (old != null && old.rank != member.rank)
            {
                changes.Add(new S2CAllianceRankChange { role_id = member.role_id, rank = member.rank });
            }
        }
        if (changes.Count > 0 && AllianceChangeRank != null)
        {
            AllianceChangeRank(changes);
        }
        if (before.role_id != now.role_id && AllianceChangeLeaderSuccess != null)
        {
            AllianceChangeLeaderSuccess();
        }
        if (before.recruit_state != now.recruit_state && AllianceChangeRecruitSuccess != null)
        {
            AllianceChangeRecruitSuccess();
        }
        if (before.apply_list_count != now.apply_list_count && AllianceApplianceCountUpdate != null)
        {
            AllianceApplianceCountUpdate();
        }
    }

    /// <summary>
    /// One part of the player's alliance arrived: it is stored, then the part's event is raised.
    /// </summary>
    private void OnAlliancePart(S2CAlliancePart part)
    {
        LittleLoading.Close();
        if (AlliancesMgr == null || !AlliancesMgr.AllianceState)
        {
            return;
        }
        PBAlliance alliance = AlliancesMgr.AllianceInfo;
        switch (part.part)
        {
            case 2:
                alliance.gifts = part.gifts;
                if (S2CGetGiftsLaterEvent != null)
                {
                    S2CGetGiftsLaterEvent();
                }
                break;
            case 3:
                alliance.helps = part.helps;
                if (S2CGetHelpsLaterEvent != null)
                {
                    S2CGetHelpsLaterEvent();
                }
                break;
            case 1:
                alliance.members = part.members;
                if (S2CGetMemebersLaterEvent != null)
                {
                    S2CGetMemebersLaterEvent();
                }
                break;
            case 4:
                AlliancesMgr.AllianceResOptInfoList = part.tower_res;
                if (S2CGetTowerResLaterEvent != null)
                {
                    S2CGetTowerResLaterEvent();
                }
                break;
        }
    }

    /// <summary>
    /// Formations, marches and what the watch tower sees.
    /// </summary>
    private bool HandleFleet(object message)
    {
        if (message is S2CWarShipFormations)
        {
            if (DockMgr != null)
            {
                DockMgr.AlertFormationID = ((S2CWarShipFormations)message).alertFormationId;
                DockMgr.WarShipFormation = ((S2CWarShipFormations)message).formations;
            }
            if (GetAlertFormation != null)
            {
                GetAlertFormation();
            }
        }
        else if (message is S2CWarShipFormation)
        {
            S2CWarShipFormation formation = (S2CWarShipFormation)message;
            if (DockMgr != null)
            {
                // Replaced in its place: the queue column reads the list in formation order.
                int at = DockMgr.WarShipFormation.FindIndex(f => f.formationId == formation.formationId);
                if (at >= 0)
                {
                    DockMgr.WarShipFormation[at] = formation;
                }
                else
                {
                    DockMgr.WarShipFormation.Add(formation);
                }
            }
            if (OneFormation != null)
            {
                OneFormation(formation);
            }
        }
        else if (message is S2CIsFristPeaceTime)
        {
            if (IsFristPeaceTime != null)
            {
                IsFristPeaceTime(((S2CIsFristPeaceTime)message).index);
            }
        }
        else if (message is S2CWatchInfo)
        {
            if (MyMarchListMgr != null)
            {
                MyMarchListMgr.UpdateWatchTowerInfo((S2CWatchInfo)message);
            }
            if (OnUpdateWatchTowerInfoListEvt != null)
            {
                OnUpdateWatchTowerInfoListEvt((S2CWatchInfo)message);
            }
        }
        else if (message is S2CWatchInfoRemove)
        {
            S2CWatchInfoRemove remove = (S2CWatchInfoRemove)message;
            S2CWatchInfo watch = MyMarchListMgr == null ? null : MyMarchListMgr.GetWatchTowerInfoByIdAndType(remove.id, remove.type);
            if (watch == null)
            {
                return true;
            }
            MyMarchListMgr.WatchTowerInfoList.Remove(watch);
            if (OnWatchTowerInfoRmEvt != null)
            {
                OnWatchTowerInfoRmEvt(watch);
            }
        }
        else if (message is S2CPirate)
        {
            S2CPirate pirate = (S2CPirate)message;
            if (PirateMgr != null)
            {
                PirateMgr.AddPirate(pirate);
            }
            if (pirate.type == 1 && PirateAttackEve != null)
            {
                PirateAttackEve();
            }
        }
        else if (message is S2CTrackLocal)
        {
            if (OnAddTrackingPositonEvt != null)
            {
                OnAddTrackingPositonEvt((S2CTrackLocal)message);
            }
        }
        else if (message is S2CWonderInfo)
        {
            if (OnS2CShowWonderInfoEvt != null)
            {
                OnS2CShowWonderInfoEvt((S2CWonderInfo)message);
            }
        }
        else if (message is S2CMarches)
        {
            if (OnS2CWonderMarchsEvt != null)
            {
                OnS2CWonderMarchsEvt((S2CMarches)message);
            }
        }
        else if (message is S2CPlayerMaxReinforces)
        {
            if (AllianceReinforceMax != null)
            {
                AllianceReinforceMax((S2CPlayerMaxReinforces)message);
            }
        }
        else if (message is S2CShowFight)
        {
            if (S2CFightScriptID != null)
            {
                S2CFightScriptID(((S2CShowFight)message).fight);
            }
        }
        else if (message is S2CPlayerMarchChange)
        {
            OnPlayerMarchChange((S2CPlayerMarchChange)message);
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Other players, friends, chat and payment.
    /// </summary>
    private void HandleOther(object message)
    {
        if (message is S2COtherAttbrInfo)
        {
            LittleLoading.Close();
            if (OtherRoleDateInfo != null)
            {
                OtherRoleDateInfo((S2COtherAttbrInfo)message);
            }
        }
        else if (message is S2CHeroInfo)
        {
            if (OtherRoleHeroInfo != null)
            {
                OtherRoleHeroInfo((S2CHeroInfo)message);
            }
        }
        else if (message is S2CFriendInfo)
        {
            S2CFriendInfo friend = (S2CFriendInfo)message;
            if (FriendMgr != null)
            {
                FriendMgr.FriendList.RemoveAll(f => f.role_id == friend.role_id);
                FriendMgr.FriendList.Add(friend);
            }
            if (FriendUpdate != null)
            {
                FriendUpdate(friend);
            }
        }
        else if (message is S2CChatMessage)
        {
            PBChatMessage line = ((S2CChatMessage)message).msg;
            if (ChatMgr != null)
            {
                ChatMgr.AddMessage(line);
            }
            if (ChatUpdate != null)
            {
                ChatUpdate(line);
            }
        }
        else if (message is S2CPayRewards)
        {
            if (PayMsg != null)
            {
                PayMsg.S2CPayRewardList((S2CPayRewards)message);
            }
            S2COnPayReward();
        }
        else if (message is S2CMonthRewards)
        {
            if (PayMsg != null)
            {
                PayMsg.InitMonthReward(((S2CMonthRewards)message).ids);
            }
            S2CMonthReward();
        }
        else if (message is S2CThroughArgs)
        {
            if (S2CThroughArgEvent != null)
            {
                S2CThroughArgEvent(((S2CThroughArgs)message).arg);
            }
        }
        else if (message is S2CChargeUpdate)
        {
            if (S2CchargeUpdateEvent != null)
            {
                S2CchargeUpdateEvent(((S2CChargeUpdate)message).arg);
            }
        }
        else if (message is S2CPayCheck)
        {
            if (S2CPayCheckEvent != null)
            {
                S2CPayCheckEvent(((S2CPayCheck)message).info);
            }
        }
        else if (message is S2CFullScreen)
        {
            if (FullScreenEvt != null)
            {
                FullScreenEvt(((S2CFullScreen)message).pay_id);
            }
        }
        else
        {
            HandleAnswer(message);
        }
    }

    /// <summary>
    /// Answers that a screen waits for: each raises its event.
    /// </summary>
    private void HandleAnswer(object message)
    {
        if (message is S2CBindInfo)
        {
            IsBind = ((S2CBindInfo)message).is_bind;
            if (OnBindAccountEvent != null)
            {
                OnBindAccountEvent(IsBind);
            }
        }
        else if (message is S2CEventInfo)
        {
            if (EventInfo != null)
            {
                EventInfo((S2CEventInfo)message);
            }
        }
        else if (message is S2CEventRecords)
        {
            LittleLoading.Close();
            if (EventRecord != null)
            {
                EventRecord((S2CEventRecords)message);
            }
        }
        else if (message is S2CEventRanking)
        {
            LittleLoading.Close();
            if (S2CEventRankHandle != null)
            {
                S2CEventRankHandle((S2CEventRanking)message);
            }
        }
        else if (message is S2CRankings)
        {
            // The alliance list goes in first: InitUserRank raises OnS2CRankingEvt.
            RankingMgr.InitAllianceRank(((S2CRankings)message).alliance_rankings);
            RankingMgr.InitUserRank(((S2CRankings)message).user_rankings);
        }
        else if (message is S2CRankingDetail)
        {
            RankingMgr.InitRankingDetail((S2CRankingDetail)message);
        }
        else if (message is S2CUserRanking)
        {
            RankingMgr.InitUserRanking(((S2CUserRanking)message).rankings);
        }
        else if (message is S2CEmpireQuests)
        {
            // The quests now; the S2CMissionInfo that follows tells the screens what changed.
            LittleLoading.Close();
            if (QuestMgr != null)
            {
                QuestMgr.InitEmpireQuests(((S2CEmpireQuests)message).quests);
            }
        }
        else if (message is S2CEventRewards)
        {
            if (S2CEventRewardsHandle != null)
            {
                S2CEventRewardsHandle((S2CEventRewards)message);
            }
        }
        else if (message is S2CChaterInfo)
        {
            if (chaterInfo != null)
            {
                chaterInfo((S2CChaterInfo)message);
            }
        }
        else if (message is S2CDefendWarshipFormation)
        {
            if (DefendWarshipFormation != null)
            {
                DefendWarshipFormation((S2CDefendWarshipFormation)message);
            }
        }
        else if (message is S2CEmbassyReinforces)
        {
            if (EmbassyReinforcesSuccess != null)
            {
                EmbassyReinforcesSuccess(((S2CEmbassyReinforces)message).marches);
            }
        }
        else if (message is S2CError)
        {
            // A refused request: the notice tells why (not enough gold ...).
            LittleLoading.Close();
            Singleton<MessageTotalMgr>.Instance.PushMessage(((S2CError)message).text_id);
        }
        else if (message is S2CFriendBlock)
        {
            LittleLoading.Close();
            S2CFriendBlock block = (S2CFriendBlock)message;
            FriendMgr.BlockList.RemoveAll(b => b.roleId == block.roleId);
            FriendMgr.BlockList.Add(block);
            if (FriendBlockAdd != null)
            {
                FriendBlockAdd(block);
            }
        }
        else if (message is S2CFriendUnblock)
        {
            long unblocked = ((S2CFriendUnblock)message).role_id;
            FriendMgr.BlockList.RemoveAll(b => b.roleId == unblocked);
            if (FriendBlockDelete != null)
            {
                FriendBlockDelete(unblocked);
            }
        }
        else if (message is S2CFriendApply)
        {
            S2CFriendApply apply = (S2CFriendApply)message;
            FriendMgr.BeiyaoqingList.RemoveAll(a => a.invite_id == apply.invite_id);
            FriendMgr.BeiyaoqingList.Add(apply);
            if (FriendBeiyaoqingUpdate != null)
            {
                FriendBeiyaoqingUpdate();
            }
        }
        else if (message is S2CFriendApplyClosed)
        {
            long closed = ((S2CFriendApplyClosed)message).invite_id;
            FriendMgr.BeiyaoqingList.RemoveAll(a => a.invite_id == closed);
            if (FriendBeiyaoqingUpdate != null)
            {
                FriendBeiyaoqingUpdate();
            }
        }
        else if (message is S2CChatRoomInfo)
        {
            S2CChatRoomInfo room = (S2CChatRoomInfo)message;
            ChatMgr.ChatRoomList.RemoveAll(r => r.id == room.id);
            ChatMgr.ChatRoomList.Add(room);
            if (!ChatMgr.Count.ContainsKey(room.id))
            {
                ChatMgr.Count[room.id] = 0;
            }
            ChatMgr.FristIn[room.id] = 1;
            if (ChatRoomUpdate != null)
            {
                ChatRoomUpdate(room);
            }
        }
        else if (message is S2CRsses)
        {
            S2CRsses rsses = (S2CRsses)message;
            World.Instance.SetLands(rsses);
            if (S2CWorldLandResDataEvt != null)
            {
                S2CWorldLandResDataEvt(rsses);
            }
        }
        else if (message is S2CPirateWanted)
        {
            LittleLoading.Close();
            S2CPirateWanted wanted = (S2CPirateWanted)message;
            PirateMgr.SetWanted(wanted.formation_id, wanted.pirate_id, wanted.point);
            if (PirateWantedUpdateEvt != null)
            {
                PirateWantedUpdateEvt();
            }
        }
        else if (message is S2CRssInfo)
        {
            LittleLoading.Close();
            if (S2CWorldLandBuildingInfoEvt != null)
            {
                S2CWorldLandBuildingInfoEvt(((S2CRssInfo)message).rss);
            }
        }
        else if (message is S2CLandResChange)
        {
            LittleLoading.Close();
            World.Instance.SetLand(((S2CLandResChange)message).rss);
            if (S2CLandResChangeEvt != null)
            {
                S2CLandResChangeEvt(((S2CLandResChange)message).rss);
            }
        }
        else if (message is S2CGoAllOutState)
        {
            DockMgr.GoAllOut = ((S2CGoAllOutState)message).state == 1;
            if (GetGoAllOut != null)
            {
                GetGoAllOut();
            }
        }
        else if (message is S2CAutoDefenceState)
        {
            DockMgr.AutoDefence = ((S2CAutoDefenceState)message).state == 1;
            if (GetAutoDefence != null)
            {
                GetAutoDefence();
            }
        }
        else if (message is S2CMiracleChangeState)
        {
            if (OnS2CMiracleChangeStateEvt != null)
            {
                OnS2CMiracleChangeStateEvt(((S2CMiracleChangeState)message).rss);
            }
        }
    }

    /// <summary>
    /// A result other than 0 is the id of the text that the message box shows.
    /// </summary>
    private bool Failed(int result)
    {
        if (result == 0)
        {
            return false;
        }
        LittleLoading.Close();
        new MessageCase().ShowSingleBtn(ExlDataMgr.GetText(result), null);
        return true;
    }

    /// <summary>
    /// The server accepted the version. When the tables are already in (a reconnect or a second
    /// login), there is nothing to load or download, so the check is over as well.
    /// </summary>
    private void OnCheckVersion(S2CCheckVersion msg)
    {
        if (Failed(msg.result))
        {
            return;
        }
        if (GetServerVersionEvent != null)
        {
            GetServerVersionEvent();
        }
        if (dataInited && CheckVersionOverEvent != null)
        {
            CheckVersionOverEvent();
        }
    }

    private void OnLogin(S2CLogin msg)
    {
        if (Failed(msg.result))
        {
            if (OnS2CLoginFailEvent != null)
            {
                OnS2CLoginFailEvent();
            }
            return;
        }
        IsBind = msg.is_bind;
        User_Account = msg.account;
        LastLoginServerId = msg.last_server_id;
        ServerList = msg.server_list;
        HavaRoleId.Clear();
        foreach (PBRoleServer role in msg.roles)
        {
            HavaRoleId[role.server_id] = role.role_id;
        }
        if (CheckGetLaterEvent != null)
        {
            CheckGetLaterEvent();
        }
        if (LoginGameLaterEvent != null)
        {
            LoginGameLaterEvent();
        }
    }

    private void OnEnterServer(S2CEnterServer msg)
    {
        if (Failed(msg.result))
        {
            return;
        }
        LastLoginServerId = msg.server_id;
        RoleId = msg.role_id;
        GameIpConfig.LoginServerIp = msg.ip;
        GameIpConfig.LoginServerPort = msg.port;
        PlayerPrefs.SetInt("RecentlyLandedServer", msg.server_id);
        if (GetIpPortLater != null)
        {
            GetIpPortLater();
        }
    }

    /// <summary>
    /// The player's role, sent on entering the game and whenever its amounts change.
    /// </summary>
    private void OnRoleInfo(S2CRoleInfo msg)
    {
        S2CRoleInfo old = ClientRoleInfo;
        ClientRoleInfo = msg;
        // The amounts sent already hold what was produced locally, so the local estimate restarts.
        if (LocalResMgr != null)
        {
            LocalResMgr.OnStoneUpdate();
            LocalResMgr.OnWoodUpdate();
            LocalResMgr.OnSilverUpdate();
        }
        // A change of an amount raises its event with the amount before kept in LocalResMgr, so the
        // bar shows the gain.
        if (old != null && LocalResMgr != null)
        {
            LocalResMgr.OldGoldNum = old.gold;
            LocalResMgr.OldOilNum = old.oil;
            LocalResMgr.OldElectricNum = old.electric;
            LocalResMgr.OldUraniumNum = old.uranium;
            if (old.gold != msg.gold && GoldUpdate != null)
            {
                GoldUpdate();
            }
            if (old.vip_point != msg.vip_point && VIPPoint != null)
            {
                VIPPoint();
            }
            if (old.vip_expire_time != msg.vip_expire_time && VIPTime != null)
            {
                VIPTime();
            }
            if (old.vip_level != msg.vip_level && VIPLevel != null)
            {
                VIPLevel();
            }
            if (OnResourceUpdate != null)
            {
                if (old.oil != msg.oil)
                {
                    OnResourceUpdate((int)ResourceType.EStone);
                }
                if (old.electric != msg.electric)
                {
                    OnResourceUpdate((int)ResourceType.EWood);
                }
                if (old.uranium != msg.uranium)
                {
                    OnResourceUpdate((int)ResourceType.ESilver);
                }
            }
        }
    }

    /// <summary>
    /// One of the player's marches changed: MyMarchListMgr keeps it (by its formation among the
    /// battle marches) until it is over, then S2CPlayerMarchChangeEvt fires with it.
    /// </summary>
    private void OnPlayerMarchChange(S2CPlayerMarchChange msg)
    {
        PBMarchInfo march = msg.march;
        if (MyMarchListMgr != null)
        {
            MyMarchListMgr.MarchList.RemoveAll(m => m.marchId == march.marchId);
            MyMarchListMgr.MyBattleMarchInfoList.Remove(march.formationId);
            if (!msg.over)
            {
                MyMarchListMgr.MarchList.Add(march);
                MyMarchListMgr.MyBattleMarchInfoList[march.formationId] = march;
            }
        }
        if (S2CPlayerMarchChangeEvt != null)
        {
            S2CPlayerMarchChangeEvt(march);
        }
    }

    private void OnRoleData(S2CRoleData msg)
    {
        foreach (PBRoleData data in msg.datas)
        {
            RoleData[data.type] = data.data;
            if (data.type == 208)
            {
                // The battle tip switch (BattleVolumeControl): 2 on, 0 off.
                IsShowBattaleTip = data.data == 2;
            }
        }
        if (RoleDataUpdateTo != null)
        {
            RoleDataUpdateTo();
        }
    }

    /// <summary>
    /// Stores the new counts, then raises ItemUpdate once for each item.
    /// </summary>
    private void OnItemUpdate(S2CItemUpdate msg)
    {
        LittleLoading.Close();
        if (ItemsMgr == null)
        {
            return;
        }
        List<PBItem> bagItems = AirPlaneMgr == null ? msg.items : AirPlaneMgr.UpdateItems(msg.items);
        ItemsMgr.UpdateItems(bagItems);
        foreach (PBItem item in bagItems)
        {
            if (ItemUpdate != null)
            {
                ItemUpdate(item.item_id);
            }
        }
    }

    private void OnEnterGame(S2CEnterGame msg)
    {
        if (Failed(msg.result))
        {
            return;
        }
        RoleId = msg.role_id;
        PlayerName = msg.role_name;
        serverTimeMs = msg.server_time;
        EnterGameState = true;
        _EnterGamed = true;
        if (OnS2CEnterGameEvt != null)
        {
            OnS2CEnterGameEvt();
        }
    }
}
