// Stand-in for the game's login and game server: listens on 127.0.0.1 and answers each request from the world.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using net_pb;

namespace GameServer
{
    public class Server
    {
        public World World;
        public int Port { get; private set; }

        TcpListener listener;
        readonly List<Connection> connections = new List<Connection>();
        readonly Dictionary<Type, Action<Connection, object>> handlers = new Dictionary<Type, Action<Connection, object>>();

        Server()
        {
            // One line a request message: its handler answers on the connection.
            On<C2SCheckVersion>(Login.CheckVersion);
            On<C2SLogin>(Login.LoginAccount);
            On<C2SEnterServer>(Login.EnterServer);
            On<C2SLoginAuth>(Login.LoginAuth);
            On<C2SServerTime>(Login.ServerTime);
            On<C2SLoginOut>(Login.LoginOut);
            On<C2SGetAlliacnePartList>(Alliance.PartList);
            On<C2SAllianceList>(Alliance.List);
            On<C2SAllianceCancel>(Alliance.Search);
            On<C2SAllianceGetMyApplyList>(Alliance.MyApplyList);
            On<C2SRankings>(Ranking.Rankings);
            On<C2SRankingDetail>(Ranking.RankingDetail);
            On<C2SUserRanking>(Ranking.UserRanking);
            On<C2SQueueTimeSpeedUp>(Queue.SpeedUp);
            On<C2SGetBindInfo>(Binding.BindInfo);
            On<C2SItemUse>(Items.Use);
            On<C2SItemBuy>(Items.Buy);
            On<C2SItemBuyAndUse>(Items.BuyAndUse);
            On<C2SGetOtherRoleBoosts>(Profiles.OtherRoleBoosts);
            On<C2SGetOtherRoleHeroInfo>(Profiles.OtherRoleHero);
            On<C2SPushNotification>(Settings.PushNotification);
            On<C2SGetPayRewards>(Shop.GetPayRewards);
            On<C2SFullScreenGet>(Shop.FullScreenGet);
            On<C2SPayCheck>(Shop.PayCheck);
            On<C2SThroughArgs>(Shop.ThroughArgs);
            On<C2SChatSend>(Chat.Send);
            On<C2SFriendBlock>(Chat.Block);
            On<C2SFriendUnblock>(Chat.Unblock);
            On<C2SMailGroupOpen>(Mail.GroupOpen);
            On<C2SMailRead>(Mail.Read);
            On<C2SMailDeliverReward>(Mail.DeliverReward);
            On<C2SMailDeleteOnce>(Mail.Delete);
            On<C2SMailSend>(Mail.Send);
            On<C2SMailOpenAll>(Mail.OpenAll);
            On<C2SMailShare>(Chat.ShareMail);
            On<C2SShareMail>(Mail.Shared);
            On<C2SDeliverMission>(Quest.Deliver);
            On<C2SBuild>(Building.Build);
            On<C2SUpgrade>(Building.Upgrade);
            On<C2SDestroy>(Building.Destroy);
            On<C2SForMationWarShip>(Fleet.SetShips);
            On<C2SAutoAddFormation>(Fleet.AutoAdd);
            On<C2SAutoCutFormation>(Fleet.AutoCut);
            On<C2SForMationAircraftCarrier>(Fleet.SetCarrier);
            On<C2SAllianceGetInvitedMyApplyList>(Alliance.InvitedMyApplyList);
            On<C2SAllianceJoin>(Alliance.Join);
            On<C2SAllianceNoPlayerOpt>(Alliance.NoPlayerOpt);
            On<C2SCreatAlliance>(Alliance.Create);
            On<C2SAllianceShowOtherInfo>(Alliance.ShowOtherInfo);
            On<C2SAllianceOtherMemberInfo>(Alliance.OtherMemberInfo);
            On<C2SAllianceGetApplyList>(Alliance.ApplyList);
            On<C2SAllianceOperate>(Alliance.Operate);
            On<C2SAllianceGetCommentList>(Alliance.CommentList);
            On<C2SAlliancePostComment>(Alliance.PostComment);
            On<C2SAllianceBuyItem>(Alliance.BuyItem);
            On<C2SAllianceHelpTime>(Alliance.HelpTime);
            On<C2SAllianceStatInfo>(Alliance.StatInfo);
            On<C2SFriendAccept>(Chat.Accept);
            On<C2SFriendReject>(Chat.Reject);
            On<C2SReadChating>(Chat.Read);
            On<C2SChatRoomMember>(Chat.RoomMember);
            On<C2SEventInfo>(Event.Info);
            On<C2SEventRank>(Event.Rank);
            On<C2SEventRecord>(Event.Records);
            On<C2SAddNewGuide>(Guide.AddNewGuide);
            On<C2SBuild>(Building.Build);
            On<C2SUpgrade>(Building.Upgrade);
            On<C2SDestroy>(Building.Destroy);
            On<C2SGetRsses>(WorldMap.GetRsses);
            On<C2SRssInfo>(WorldMap.RssInfo);
            On<C2SPirateWantedUpdate>(Pirates.WantedUpdate);
            On<C2SGetPirates>(Pirates.GetPirates);
            On<C2SHallOfWarAllianceMarches>(Rallies.AllianceMarches);
            On<C2SMarch>(Marches.March);
            On<C2SShowFight>(Marches.ShowFight);
            On<C2SWonderSeeScore>(Wonder.SeeScore);
            On<C2SGoAllOutState>(DockAlert.GoAllOut);
            On<C2SAutoDefenceState>(DockAlert.AutoDefence);
            On<C2SPlaneLevelUp>(Aircraft.LevelUp);
            On<C2SPlaneQualityUp>(Aircraft.QualityUp);
            On<C2SGetPlane>(Aircraft.GetPlane);
            On<C2SCureByMoney>(Carriers.Cure);
            On<C2SSellCV>(Carriers.Sell);
            On<C2SExchangeCV>(Carriers.Exchange);
            On<C2SGetCV>(Carriers.Claim);
            On<C2SBuyCV>(Carriers.Buy);
            On<C2SArrangePlane>(Carriers.ArrangePlane);
            On<C2SResetCVSkill>(Carriers.ResetSkills);
            On<C2SExpItemUSe>(Carriers.UseExpItem);
            On<C2SMarchGoHome>(Marches.GoHome);
            On<C2SRecall>(Marches.Recall);
            On<C2SMarchSpeedUp>(Marches.SpeedUp);
            On<C2SSetMarchIcon>(Marches.SetIcon);
            On<C2SAllianceReinforceDetail>(AllianceArmies.Detail);
            On<C2SShareLand>(WorldMap.ShareLand);
            On<C2SQuitWorld>(WorldMap.QuitWorld);
            On<C2SGetKingID>(Wonder.KingID);
            On<C2SAddTrackingPosRoleId>(Watches.TrackPosRoleId);
            On<C2SAddTracking>(Watches.AddTracking);
            On<C2SDeliverResource>(Building.Deliver);
            On<C2SUnlockLand>(Building.UnlockLand);
            On<C2SChangFormationState>(Fleet.ChangeState);
        }

        void On<T>(Action<Connection, T> handler)
        {
            handlers[typeof(T)] = delegate (Connection c, object m) { handler(c, (T)m); };
        }

        /// <summary>Starts listening on 127.0.0.1:port (0 picks a free port, see Port) with a fresh world from world.txt.</summary>
        public static Server Start(int port)
        {
            Server server = new Server();
            server.World = World.Load(Path.Combine(AppContext.BaseDirectory, "world.txt"));
            server.listener = new TcpListener(IPAddress.Loopback, port);
            server.listener.Start();
            server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
            Thread thread = new Thread(server.AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
            return server;
        }

        public void Stop()
        {
            listener.Stop();
            lock (connections)
            {
                foreach (Connection c in connections)
                {
                    c.Close();
                }
                connections.Clear();
            }
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    Connection connection = new Connection(this, client);
                    lock (connections)
                    {
                        connections.Add(connection);
                    }
                    Thread thread = new Thread(connection.Run);
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (SocketException)
            {
                // the listener was stopped
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Handle(Connection connection, object message)
        {
            Action<Connection, object> handler;
            if (!handlers.TryGetValue(message.GetType(), out handler))
            {
                Console.Error.WriteLine("gameserver: no handler for " + message.GetType().Name);
                return;
            }
            lock (World)
            {
                handler(connection, message);
            }
        }

        /// <summary>The connections open now (a copy).</summary>
        public List<Connection> Connections()
        {
            lock (connections)
            {
                return new List<Connection>(connections);
            }
        }

        public void Remove(Connection connection)
        {
            lock (connections)
            {
                connections.Remove(connection);
            }
        }
    }
}
