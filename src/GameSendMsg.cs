using System.Collections.Generic;
using net_pb;

/// <summary>
/// Builds each request message and sends it to the server that the client is connected to.
/// </summary>
public class GameSendMsg
{
    public static void C2SCheckVersion(string version)
    {
        C2SCheckVersion msg = new C2SCheckVersion();
        msg.version = version;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Type 1 logs in by device code, type 2 by account and password.
    /// </summary>
    public static void DeviceCodeGameLogin(int type, string account, string password = "")
    {
        C2SLogin msg = new C2SLogin();
        msg.type = type;
        msg.account = account;
        msg.password = password;
        msg.devicecode = Singleton<Game>.Instance.devicecode;
        msg.device_type = Singleton<Game>.Instance.deviceType;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// The id is a role id or a server id; the login server tells them apart.
    /// </summary>
    public static void SendEnterServerId(long id)
    {
        C2SEnterServer msg = new C2SEnterServer();
        msg.id = id;
        Game.ClientNetWork.Send(msg);
    }

    public static void LoginGameAuth_bw()
    {
        C2SLoginAuth msg = new C2SLoginAuth();
        msg.account = Singleton<Game>.Instance.User_Account;
        msg.server_id = Singleton<Game>.Instance.LastLoginServerId;
        msg.role_id = Singleton<Game>.Instance.RoleId;
        msg.devicecode = Singleton<Game>.Instance.devicecode;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// An alliance operation: a PBAllianceOptType value, or the raw numbers the screens use (12
    /// dismiss, 13 leave). The target is a role id, or the gift index for a gift.
    /// </summary>
    public static void C2SAllianceOperate(int optType, long targetId, string arg1, string arg2, PBPlayerInfo player, string name, PBPoint point)
    {
        C2SAllianceOperate msg = new C2SAllianceOperate();
        msg.opt_type = optType;
        msg.target_id = targetId;
        msg.arg1 = arg1;
        msg.arg2 = arg2;
        msg.player = player;
        msg.name = name;
        msg.point = point;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SAllianceBuyItem(int itemId)
    {
        C2SAllianceBuyItem msg = new C2SAllianceBuyItem();
        msg.item_id = itemId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Sets the switch of RoleData key type to value; the server answers with the changed role
    /// data.
    /// </summary>
    public static void C2SPushNotification(int type, int value, bool notify)
    {
        C2SPushNotification msg = new C2SPushNotification();
        msg.type = type;
        msg.value = value;
        msg.notify = notify;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SItemUSe(int itemId, int num)
    {
        C2SItemUse msg = new C2SItemUse();
        msg.item_id = itemId;
        msg.num = num;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SItemBuy(int itemId)
    {
        C2SItemBuy msg = new C2SItemBuy();
        msg.item_id = itemId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// A pirate fleet from (x, y) to (targetX, targetY) moved on to phase type.
    /// </summary>
    public static void C2SPointAndType(int x, int y, int targetX, int targetY, long startTime, int attackLevel, int num, int type)
    {
        C2SPointAndType msg = new C2SPointAndType();
        msg.x = x;
        msg.y = y;
        msg.target_x = targetX;
        msg.target_y = targetY;
        msg.start_time = startTime;
        msg.attack_level = attackLevel;
        msg.num = num;
        msg.type = type;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SPirateWantedUpdate(int formationId, int pirateId)
    {
        C2SPirateWantedUpdate msg = new C2SPirateWantedUpdate();
        msg.formation_id = formationId;
        msg.pirate_id = pirateId;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SSETMARCHICON(string marchId, string icon)
    {
        C2SSetMarchIcon msg = new C2SSetMarchIcon();
        msg.march_id = marchId;
        msg.icon = icon;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SWoundCutDownTimeEnd()
    {
        Game.ClientNetWork.Send(new C2SWoundCutDownTimeEnd());
    }

    /// <summary>
    /// Asks for the player's wonder score; the answer raises S2CWONDER_SEE_SCORE_Event.
    /// </summary>
    public static void C2S_WONDER_SEE_SCORE()
    {
        Game.ClientNetWork.Send(new C2SWonderSeeScore());
    }

    /// <summary>
    /// Records that the player reached a step of the freshman guide (guideId -1: the step alone).
    /// </summary>
    public static void C2SAddNewGuide(int guideId, int step)
    {
        C2SAddNewGuide msg = new C2SAddNewGuide();
        msg.guide_id = guideId;
        msg.step = step;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Starts tracking a player's city at the point.
    /// </summary>
    public static void C2SAddTracking(long trackRoleId, PBPoint point, string name, int countryId, string allianceName, string allianceTag)
    {
        C2SAddTracking msg = new C2SAddTracking();
        msg.track_role_id = trackRoleId;
        msg.point = point;
        msg.name = name;
        msg.country_id = countryId;
        msg.alliance_name = allianceName;
        msg.alliance_tag = allianceTag;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks where to track: type 1 the tile (x, y), type 2 the player roleId; the answer raises OnAddTrackingPositonEvt.
    /// </summary>
    public static void C2SAddTrackingPosRoleId(int type, int x, int y, long roleId = 0)
    {
        C2SAddTrackingPosRoleId msg = new C2SAddTrackingPosRoleId();
        msg.type = type;
        msg.x = x;
        msg.y = y;
        msg.role_id = roleId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Looks for alliances by name; the answer fills AlliancesMgr.AllianceList.
    /// </summary>
    public static void C2SAllianceCancel(string name)
    {
        C2SAllianceCancel msg = new C2SAllianceCancel();
        msg.name = name;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Applies to (or joins) the alliance.
    /// </summary>
    public static void C2SAllianceJoin(long allianceId)
    {
        C2SAllianceJoin msg = new C2SAllianceJoin();
        msg.alliance_id = allianceId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the alliances that the player can join; the answer raises AllicesList.
    /// </summary>
    public static void C2SAllianceList()
    {
        C2SAllianceList msg = new C2SAllianceList();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the players who applied to the player's alliance; the answer raises AllianceApplyListResp.
    /// </summary>
    public static void AllianceGetApplyList()
    {
        C2SAllianceGetApplyList msg = new C2SAllianceGetApplyList();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the alliances that invited the player; the answer raises AllianceGetInvitedMyApplyResp.
    /// </summary>
    public static void AllianceGetInvitedMyApplyList()
    {
        C2SAllianceGetInvitedMyApplyList msg = new C2SAllianceGetInvitedMyApplyList();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the alliances that the player applied to; the answer raises AllianceGetMyApplyResp.
    /// </summary>
    public static void AllianceGetMyApplyList()
    {
        C2SAllianceGetMyApplyList msg = new C2SAllianceGetMyApplyList();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Helps a member's queue, or (all 1) every open request.
    /// </summary>
    public static void AllianceHelpTime(long roleId, int queueType, int index, long userId, int all)
    {
        C2SAllianceHelpTime msg = new C2SAllianceHelpTime();
        msg.role_id = roleId;
        msg.queue_type = queueType;
        msg.index = index;
        msg.user_id = userId;
        msg.all = all;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// An operation of a player outside an alliance (a PBAllianceNoPlayerOptType) on an alliance.
    /// </summary>
    public static void AllianceNoPlayerOpt(int optType, long allianceId, string arg)
    {
        C2SAllianceNoPlayerOpt msg = new C2SAllianceNoPlayerOpt();
        msg.opt_type = optType;
        msg.alliance_id = allianceId;
        msg.arg = arg;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for another alliance's members; the answer raises OtherAllianceMemberInfo.
    /// </summary>
    public static void AllianceOtherMemberInfo(long allianceId, int countryId)
    {
        C2SAllianceOtherMemberInfo msg = new C2SAllianceOtherMemberInfo();
        msg.alliance_id = allianceId;
        msg.country_id = countryId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Posts a comment on an alliance's board.
    /// </summary>
    public static void AlliancePostComment(string allianceId, string message)
    {
        C2SAlliancePostComment msg = new C2SAlliancePostComment();
        msg.alliance_id = allianceId;
        msg.message = message;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for a page of an alliance's board (1 the newest); the answer raises AllianceCommentResp.
    /// </summary>
    public static void AllianceGetCommentList(long allianceId, int page)
    {
        C2SAllianceGetCommentList msg = new C2SAllianceGetCommentList();
        msg.alliance_id = allianceId;
        msg.page = page;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for another alliance's details; the answer raises OtherAllianceInfo.
    /// </summary>
    public static void AllianceShowOtherInfo(long allianceId, int countryId)
    {
        C2SAllianceShowOtherInfo msg = new C2SAllianceShowOtherInfo();
        msg.alliance_id = allianceId;
        msg.country_id = countryId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for an alliance's statistics; the answer raises AllianceStatInfo.
    /// </summary>
    public static void AllianceStatInfo(long allianceId, int countryId)
    {
        C2SAllianceStatInfo msg = new C2SAllianceStatInfo();
        msg.alliance_id = allianceId;
        msg.country_id = countryId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Puts a plane (planeId 0: none) on a carrier's deck slot.
    /// </summary>
    public static void C2SArrangePlane(int carrierId, int gridId, int planeId)
    {
        C2SArrangePlane msg = new C2SArrangePlane();
        msg.carrier_id = carrierId;
        msg.grid_id = gridId;
        msg.plane_id = planeId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Fills the formation with ships.
    /// </summary>
    public static void C2SAutoAddFormation(int formationId)
    {
        C2SAutoAddFormation msg = new C2SAutoAddFormation();
        msg.formation_id = formationId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Takes the ships out of the formation.
    /// </summary>
    public static void C2SAutoCutFormation(int formationId)
    {
        C2SAutoCutFormation msg = new C2SAutoCutFormation();
        msg.formation_id = formationId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Builds a carrier of the CVData id.
    /// </summary>
    public static void C2SBuyCV(int infoId)
    {
        C2SBuyCV msg = new C2SBuyCV();
        msg.info_id = infoId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Switches the formation between defending and not.
    /// </summary>
    public static void C2SChangFormationState(int formationId)
    {
        C2SChangFormationState msg = new C2SChangFormationState();
        msg.formation_id = formationId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for older alliance chat lines, from the count already shown.
    /// </summary>
    public static void C2SChatAllianceRecord(int count)
    {
        C2SChatAllianceRecord msg = new C2SChatAllianceRecord();
        msg.count = count;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Sends a chat line to a channel (type), a chat room or a player (-1 none): ChatRoomChat passes
    /// a room's id third and a friend's role id fourth.
    /// </summary>
    public static void C2SChatSend(int type, string content, long chatRoomId, long toRoleId)
    {
        C2SChatSend msg = new C2SChatSend();
        msg.type = type;
        msg.content = content;
        msg.to_role_id = toRoleId;
        msg.chat_room_id = chatRoomId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Forwards a chat line that waited in ChatMgr.ChatCacheList.
    /// </summary>
    public static void C2SChatTransSend(PBChatMessage message)
    {
        C2SChatTransSend msg = new C2SChatTransSend();
        msg.message = message;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Creates an alliance.
    /// </summary>
    public static void C2SCreatAlliance(string name, string tag, string symbol)
    {
        C2SCreatAlliance msg = new C2SCreatAlliance();
        msg.name = name;
        msg.tag = tag;
        msg.symbol = symbol;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Repairs a carrier at once for gold.
    /// </summary>
    public static void C2SCureByMoney(int carrierId)
    {
        C2SCureByMoney msg = new C2SCureByMoney();
        msg.carrier_id = carrierId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Makes a carrier of the CVData id from its pieces.
    /// </summary>
    public static void C2SExchangeCV(int infoId)
    {
        C2SExchangeCV msg = new C2SExchangeCV();
        msg.info_id = infoId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Uses experience items on a carrier.
    /// </summary>
    public static void C2SExpItemUSe(int carrierId, int itemId, int num)
    {
        C2SExpItemUSe msg = new C2SExpItemUSe();
        msg.carrier_id = carrierId;
        msg.item_id = itemId;
        msg.num = num;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Puts a carrier in the formation (-1 takes it out).
    /// </summary>
    public static void C2SForMationAircraftCarrier(int formationId, int carrierId)
    {
        C2SForMationAircraftCarrier msg = new C2SForMationAircraftCarrier();
        msg.formation_id = formationId;
        msg.carrier_id = carrierId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Sets the ships of the formation's grids.
    /// </summary>
    public static void C2SForMationWarShip(int formationId, List<C2SFormationWarshipArrange> ships)
    {
        C2SForMationWarShip msg = new C2SForMationWarShip();
        msg.formation_id = formationId;
        msg.ships = ships;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Puts a player on the block list.
    /// </summary>
    public static void C2SFriendBlock(long roleId, string name, string allianceTag, string avatar, int power)
    {
        C2SFriendBlock msg = new C2SFriendBlock();
        msg.role_id = roleId;
        msg.name = name;
        msg.alliance_tag = allianceTag;
        msg.avatar = avatar;
        msg.power = power;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Takes a player off the block list.
    /// </summary>
    public static void C2SFriendUnblock(long roleId)
    {
        C2SFriendUnblock msg = new C2SFriendUnblock();
        msg.role_id = roleId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks which offer the full-screen offer button shows; the answer raises FullScreenEvt.
    /// </summary>
    public static void C2SFullScreenGet()
    {
        C2SFullScreenGet msg = new C2SFullScreenGet();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for one part of the alliance: 1 gifts, 2 help requests, 3 members, 4 tower helps.
    /// </summary>
    public static void C2SGetAlliacnePartList(int part)
    {
        C2SGetAlliacnePartList msg = new C2SGetAlliacnePartList();
        msg.part = part;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Receives a finished carrier of the CVData id.
    /// </summary>
    public static void C2SGetCV(int infoId)
    {
        C2SGetCV msg = new C2SGetCV();
        msg.info_id = infoId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the pay bundles; the answer raises OnPayRewardEvt.
    /// </summary>
    public static void C2SGetPayRewards()
    {
        C2SGetPayRewards msg = new C2SGetPayRewards();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Collects the planes made in the aircraft factory.
    /// </summary>
    public static void C2SGetPlane()
    {
        C2SGetPlane msg = new C2SGetPlane();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks whether the first peace shield holds; the answer raises IsFristPeaceTime.
    /// </summary>
    public static void C2SIsFristPeaceTime()
    {
        C2SIsFristPeaceTime msg = new C2SIsFristPeaceTime();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Buys an item and uses it at once (on the carrier, 0 none).
    /// </summary>
    public static void C2SItemBuyAndUse(int itemId, int carrierId)
    {
        C2SItemBuyAndUse msg = new C2SItemBuyAndUse();
        msg.item_id = itemId;
        msg.carrier_id = carrierId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for older mails of a group, after the count already shown.
    /// </summary>
    public static void C2SLoadMoreGroup(int group, long arg, int count)
    {
        C2SLoadMoreGroup msg = new C2SLoadMoreGroup();
        msg.group = group;
        msg.arg = arg;
        msg.count = count;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Sends a formation on a march of the type to the tile (x, y).
    /// </summary>
    public static void C2SMarch(WorldMarchEnum type, int x, int y, long roleId, long userId, int formationId, int pirateId, PBPoint point = null, int rallyTime = 0)
    {
        C2SMarch msg = new C2SMarch();
        msg.type = (int)type;
        msg.x = x;
        msg.y = y;
        msg.role_id = roleId;
        msg.user_id = userId;
        msg.formation_id = formationId;
        msg.pirate_id = pirateId;
        msg.point = point;
        msg.rally_time = rallyTime;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Speeds the march up with the item.
    /// </summary>
    public static void C2SMarchSpeedUp(int marchId, int itemId)
    {
        C2SMarchSpeedUp msg = new C2SMarchSpeedUp();
        msg.march_id = marchId;
        msg.item_id = itemId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Raises a plane's level.
    /// </summary>
    public static void C2SPlaneLevelUp(int planeId)
    {
        C2SPlaneLevelUp msg = new C2SPlaneLevelUp();
        msg.plane_id = planeId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Raises a plane's quality.
    /// </summary>
    public static void C2SPlaneQualityUp(int planeId)
    {
        C2SPlaneQualityUp msg = new C2SPlaneQualityUp();
        msg.plane_id = planeId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Speeds a queue up: type 1 with items, 2 with gold.
    /// </summary>
    public static void C2SQueueTimeSpeedUp(int type, int queueType, int index, int itemId, string arg, int num)
    {
        C2SQueueTimeSpeedUp msg = new C2SQueueTimeSpeedUp();
        msg.type = type;
        msg.queue_type = queueType;
        msg.index = index;
        msg.item_id = itemId;
        msg.arg = arg;
        msg.num = num;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// The player left the world map.
    /// </summary>
    public static void C2SQuitWorld()
    {
        C2SQuitWorld msg = new C2SQuitWorld();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Marks a channel's lines as read.
    /// </summary>
    public static void C2SReadChating(int type, long id)
    {
        C2SReadChating msg = new C2SReadChating();
        msg.type = type;
        msg.id = id;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Calls a march back from where it is.
    /// </summary>
    public static void C2SRecall(int marchId, int x, int y, float pixelX, float pixelY)
    {
        C2SRecall msg = new C2SRecall();
        msg.march_id = marchId;
        msg.x = x;
        msg.y = y;
        msg.pixel_x = pixelX;
        msg.pixel_y = pixelY;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Gives a carrier's skill points back.
    /// </summary>
    public static void C2SResetCVSkill(int carrierId)
    {
        C2SResetCVSkill msg = new C2SResetCVSkill();
        msg.carrier_id = carrierId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Sells a carrier.
    /// </summary>
    public static void C2SSellCV(int carrierId)
    {
        C2SSellCV msg = new C2SSellCV();
        msg.carrier_id = carrierId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for a mail that a player shared in chat.
    /// </summary>
    public static void C2SShareMail(long roleId, long mailId)
    {
        C2SShareMail msg = new C2SShareMail();
        msg.role_id = roleId;
        msg.mail_id = mailId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for a fight's script to play it again.
    /// </summary>
    public static void C2SShowFight(long fightId)
    {
        C2SShowFight msg = new C2SShowFight();
        msg.fight_id = fightId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// A purchase of the product with its pass-through argument (answered unpaid by the stand-in).
    /// </summary>
    public static void C2STestBuy(string goodsId, string throughArg)
    {
        C2STestBuy msg = new C2STestBuy();
        msg.goods_id = goodsId;
        msg.through_arg = throughArg;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the pass-through argument of a purchase; the answer raises S2CThroughArgEvent.
    /// </summary>
    public static void C2SThroughArgs()
    {
        C2SThroughArgs msg = new C2SThroughArgs();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Unlocks a building slot.
    /// </summary>
    public static void C2SUnlockLand(int landId)
    {
        C2SUnlockLand msg = new C2SUnlockLand();
        msg.land_id = landId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Unlocks the lottery building.
    /// </summary>
    public static void C2SUnlockLottery()
    {
        C2SUnlockLottery msg = new C2SUnlockLottery();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Collects a resource building's stored output.
    /// </summary>
    public static void C2S_DELIVER_RESOURCE(int landId)
    {
        C2SDeliverResource msg = new C2SDeliverResource();
        msg.land_id = landId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Accepts the alliance invitation of a mail.
    /// </summary>
    public static void C2S_MailJoinAlliance(long mailId, long allianceId)
    {
        C2SMailJoinAlliance msg = new C2SMailJoinAlliance();
        msg.mail_id = mailId;
        msg.alliance_id = allianceId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Marks every mail of a group as read.
    /// </summary>
    public static void C2S_MailOpenAll2(int group, long arg)
    {
        C2SMailOpenAll msg = new C2SMailOpenAll();
        msg.group = group;
        msg.arg = arg;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the kingdom's king.
    /// </summary>
    public static void GetKingID(int serverId)
    {
        C2SGetKingID msg = new C2SGetKingID();
        msg.server_id = serverId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for another player's attributes; the answer raises OtherRoleDateInfo.
    /// </summary>
    public static void GetOtherRoleBoosts(long userId, long roleId)
    {
        C2SGetOtherRoleBoosts msg = new C2SGetOtherRoleBoosts();
        msg.user_id = userId;
        msg.role_id = roleId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for another player's hero; the answer raises OtherRoleHeroInfo.
    /// </summary>
    public static void GetOtherRoleHeroInfo(long userId, long roleId)
    {
        C2SGetOtherRoleHeroInfo msg = new C2SGetOtherRoleHeroInfo();
        msg.user_id = userId;
        msg.role_id = roleId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the alliance's rallies and defences; the answer raises HallWarAllianceMarches.
    /// </summary>
    public static void HallOfWarAllianceMarches()
    {
        C2SHallOfWarAllianceMarches msg = new C2SHallOfWarAllianceMarches();
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Deletes mails.
    /// </summary>
    public static void MailDeleteOnce(int tip, List<long> ids)
    {
        C2SMailDeleteOnce msg = new C2SMailDeleteOnce();
        msg.tip = tip;
        msg.ids = ids;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Takes a mail's reward.
    /// </summary>
    public static void MailDeliverReward(long mailId)
    {
        C2SMailDeliverReward msg = new C2SMailDeliverReward();
        msg.mail_id = mailId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Reads a mail; the answer marks it read (MailMgr.S2CMailOpenStateUpdate).
    /// </summary>
    public static void MailRead(long mailId)
    {
        C2SMailRead msg = new C2SMailRead();
        msg.mail_id = mailId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for a mail group's mails; the answer raises MailList.
    /// </summary>
    public static void MailGroupOpen(int group, long arg)
    {
        C2SMailGroupOpen msg = new C2SMailGroupOpen();
        msg.group = group;
        msg.arg = arg;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Sends a mail: type 1 to a player, 2 to the alliance.
    /// </summary>
    public static void MailSend(int type, long toRoleId, string title, string content)
    {
        C2SMailSend msg = new C2SMailSend();
        msg.type = type;
        msg.to_role_id = toRoleId;
        msg.title = title;
        msg.content = content;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Shares a mail in the alliance chat.
    /// </summary>
    public static void MailShare(long mailId)
    {
        C2SMailShare msg = new C2SMailShare();
        msg.mail_id = mailId;
        Game.ClientNetWork.Send(msg);
    }

    public static void SendC2SBuild(C2SBuild msg)
    {
        Game.ClientNetWork.Send(msg);
    }

    public static void SendC2SDestroy(C2SDestroy msg)
    {
        Game.ClientNetWork.Send(msg);
    }

    public static void SendC2SUpgrade(C2SUpgrade msg)
    {
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks whether a pay bundle can be bought; the answer raises S2CPayCheckEvent.
    /// </summary>
    public static void SendC2SPayCheck(int payId)
    {
        C2SPayCheck msg = new C2SPayCheck();
        msg.pay_id = payId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the fleet that defends the player's city with this role id; the answer raises
    /// DefendWarshipFormation.
    /// </summary>
    public static void AllianceReinforceDetail(long roleId)
    {
        C2SAllianceReinforceDetail msg = new C2SAllianceReinforceDetail();
        msg.role_id = roleId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks how many ships the player's city can still take; the answer raises AllianceReinforceMax.
    /// </summary>
    public static void AllianceWonderReinforceMax(long roleId, long userId)
    {
        C2SAllianceWonderReinforceMax msg = new C2SAllianceWonderReinforceMax();
        msg.role_id = roleId;
        msg.user_id = userId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// State 1 turns the automatic defence on, 0 off; the answer raises GetAutoDefence.
    /// </summary>
    public static void C2SAutoDefenceState(int state)
    {
        C2SAutoDefenceState msg = new C2SAutoDefenceState();
        msg.state = state;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// State 1 turns sending every fleet out to defend on, 0 off; the answer raises GetGoAllOut.
    /// </summary>
    public static void C2SGoAllOutState(int state)
    {
        C2SGoAllOutState msg = new C2SGoAllOutState();
        msg.state = state;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SChatRoomMember(long chatRoomId)
    {
        C2SChatRoomMember msg = new C2SChatRoomMember();
        msg.chatRoomId = chatRoomId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the lines of a chat room (or a friend's private chat) before the count already
    /// shown.
    /// </summary>
    public static void C2SChatRoomRecord(long id, int count)
    {
        C2SChatRoomRecord msg = new C2SChatRoomRecord();
        msg.id = id;
        msg.count = count;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Collects the reward of a finished quest: type 1 an empire quest, 2 daily, 4 alliance.
    /// </summary>
    public static void C2SDeliverMission(int type, int id)
    {
        C2SDeliverMission msg = new C2SDeliverMission();
        msg.type = type;
        msg.id = id;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SDoDailyMission(int id, int type)
    {
        C2SDoDailyMission msg = new C2SDoDailyMission();
        msg.id = id;
        msg.type = type;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the player's points in the event of this type; the answer raises EventInfo.
    /// </summary>
    public static void C2SEventInfo(int type)
    {
        C2SEventInfo msg = new C2SEventInfo();
        msg.type = type;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for an event's ranking; the answer raises S2CEventRankHandle.
    /// </summary>
    public static void C2SEventRank(int eventId)
    {
        C2SEventRank msg = new C2SEventRank();
        msg.event_id = eventId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the past events of this type; the answer raises EventRecord.
    /// </summary>
    public static void C2SEventrecord(int type)
    {
        C2SEventRecord msg = new C2SEventRecord();
        msg.type = type;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SFriendAccept(long roleId)
    {
        C2SFriendAccept msg = new C2SFriendAccept();
        msg.role_id = roleId;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SFriendReject(long roleId)
    {
        C2SFriendReject msg = new C2SFriendReject();
        msg.role_id = roleId;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SFriendRevoke(long roleId)
    {
        C2SFriendRevoke msg = new C2SFriendRevoke();
        msg.role_id = roleId;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SFriendInvite(long roleId, long userId, string name, string allianceTag, string avatar)
    {
        C2SFriendInvite msg = new C2SFriendInvite();
        msg.role_id = roleId;
        msg.user_id = userId;
        msg.name = name;
        msg.alliance_tag = allianceTag;
        msg.avatar = avatar;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks whether the account is bound; the answer raises OnBindAccountEvent.
    /// </summary>
    public static void C2SGetBindInfo()
    {
        Game.ClientNetWork.Send(new C2SGetBindInfo());
    }

    public static void C2SMarchGoHome(int marchId)
    {
        C2SMarchGoHome msg = new C2SMarchGoHome();
        msg.march_id = marchId;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SRemakePlane(int itemId)
    {
        C2SRemakePlane msg = new C2SRemakePlane();
        msg.item_id = itemId;
        Game.ClientNetWork.Send(msg);
    }

    public static void C2SSendBreakAirItem(int itemId)
    {
        C2SBreakAirItem msg = new C2SBreakAirItem();
        msg.item_id = itemId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the rankers of one statistic (Game.RankingMgr.rankDetail).
    /// </summary>
    public static void C2SSendRankingDetail(int typeFlag, int typeId)
    {
        C2SRankingDetail msg = new C2SRankingDetail();
        msg.type_flag = typeFlag;
        msg.type_id = typeId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks for the top rankers of every statistic (Game.RankingMgr).
    /// </summary>
    public static void C2SSendRankings()
    {
        Game.ClientNetWork.Send(new C2SRankings());
    }

    /// <summary>
    /// Asks for a player's own places in the rankings (Game.RankingMgr.userRanking).
    /// </summary>
    public static void C2SSendUserRanking(long roleId)
    {
        C2SUserRanking msg = new C2SUserRanking();
        msg.role_id = roleId;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Shares a world position in the alliance chat.
    /// </summary>
    public static void C2SShareLand(int type, string name, int level, int x, int y)
    {
        C2SShareLand msg = new C2SShareLand();
        msg.type = type;
        msg.name = name;
        msg.level = level;
        msg.x = x;
        msg.y = y;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Tells the server that the player logs out.
    /// </summary>
    public static void LoginOut()
    {
        Game.ClientNetWork.Send(new C2SLoginOut());
    }

    /// <summary>
    /// Asks what stands on the world tiles within range of the land tile (x, y).
    /// </summary>
    public static void C2SGetRsses(int x, int y, int range)
    {
        C2SGetRsses msg = new C2SGetRsses();
        msg.x = x;
        msg.y = y;
        msg.range = range;
        Game.ClientNetWork.Send(msg);
    }

    /// <summary>
    /// Asks what stands on the land tile (x, y) now.
    /// </summary>
    public static void C2SRssInfo(int x, int y)
    {
        C2SRssInfo msg = new C2SRssInfo();
        msg.point = new PBPoint();
        msg.point.x = x;
        msg.point.y = y;
        Game.ClientNetWork.Send(msg);
    }
}
