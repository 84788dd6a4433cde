using System.Collections.Generic;
using SimpleJson;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.UData;
using Xunit;
using ZensaRix.Db;
using ZensaRix.NetWork;
using ZensaRix.Time;

namespace Welvavex.Tests
{
    /// <summary>
    /// The data the server's replies fill: the entry reply's player, meta, purchase and bag parts
    /// as LoginHandler.UpdateEntryData hands them to LocalUserData, the energy and stamina timers
    /// that meta restarts, and the show hand of five cards. LocalUserData, the timers and the
    /// table caches are process-wide singletons, hence the shared collection.
    /// </summary>
    [Collection("Engine")]
    public class UserDataTests
    {
        const string EntryReply = @"{
            ""code"": 200,
            ""info"": { ""player_name"": ""Aki"", ""self_status"": ""hello"", ""show_id"": 12 },
            ""meta"": { ""level"": 7, ""exp"": 30, ""energy"": 8, ""gold"": 1500, ""diamond"": 60,
                        ""stamina"": 4, ""staminaRecoveryTime"": 0, ""hero_exp"": 90, ""guide_id"": 400,
                        ""vip"": 0, ""arenaCoin"": 5, ""gloryMoney"": 0, ""energyRecoveryTime"": 60 },
            ""player_pkg"": { ""eqpt_max"": 50, ""prop_max"": 2, ""material_max"": 30,
                              ""props"": [ { ""id"": 7001, ""num"": 3 }, { ""id"": 7002, ""num"": 5 } ] },
            ""purchase"": { ""diamonds"": 0, ""daily_purchase"": 0, ""oper_sum_purchase"": 0 },
            ""serverTime"": ""1700000000"",
            ""monthCardLeft"": 12,
            ""weekCardLeft"": 3
        }";

        static STCentry ParseEntry()
        {
            STCentry stc = new STCentry();
            stc.Parse(SimpleJson.SimpleJson.DeserializeObject(EntryReply) as JsonObject);
            return stc;
        }

        /// <summary>
        /// A fresh player record, no simulated energy and no stamina countdown, no timers.
        /// </summary>
        static LocalUserData FreshUser()
        {
            TimerFactory.GetInstance().Shutdown();
            LocalUserData user = LocalUserData.GetInstance();
            user.userListData = new user_list.user_list_data();
            user.Roblist = new RobTarget();
            PowerTime.GetInstance().simulatePower = 0;
            return user;
        }

        [Fact]
        public void EntryReplyFillsPlayerMetaAndPurchase()
        {
            STCentry stc = ParseEntry();
            Assert.Equal(ErrorCode.OK, stc.code);
            LocalUserData user = FreshUser();

            user.NetUpdate_PlayerInfo(stc.Info);
            user.NetUpdata_Meta(stc.Meta, false);
            user.serverTime = stc.ServerTime;
            user.UpdataPurchaseInfo(stc.Purchase);
            UserBuyData.GetInstance().MonthHasDay = stc.MonthCardLeft;
            UserBuyData.GetInstance().WeekHasDay = stc.WeekCardLeft;

            Assert.Equal("Aki", user.userListData.user_name);
            Assert.Equal(12, user.userListData.show_card_id);
            Assert.Equal(7, user.userListData.level);
            Assert.Equal(8, user.userListData.energy);
            Assert.Equal(1500, user.userListData.gold);
            Assert.Equal(60, user.userListData.diamond);
            Assert.Equal(90, user.userListData.hero_exp);
            Assert.Equal(400, user.userListData.guide_id);
            Assert.Equal(5, user.userListData.arena_money);
            Assert.Equal("1700000000", user.serverTime);
            Assert.Equal(12, UserBuyData.GetInstance().MonthHasDay);
            Assert.Equal(3, UserBuyData.GetInstance().WeekHasDay);

            // Nothing bought yet: the first-purchase offer shows, until diamonds are bought.
            Assert.True(UserBuyData.GetInstance().IsShowFirstBuy());
            user.UpdataPurchaseInfo(new purchaseInfo { diamonds = 60 });
            Assert.False(UserBuyData.GetInstance().IsShowFirstBuy());
            Assert.True(UserBuyData.GetInstance().IsAlreadyBuyById(1));
            TimerFactory.GetInstance().Shutdown();
        }

        [Fact]
        public void EntryReplyFillsTheBagAndItsCapacity()
        {
            STCentry stc = ParseEntry();
            PlayerPackageData bag = LocalUserData.GetInstance().mPlayerPackageData;
            bag.UpdatePackage(stc.Player_pkg);

            Assert.Equal(new[] { 7001, 7002 }, bag.proppackage.Keys);
            Assert.Equal(3, bag.proppackage[7001].cellMapNet.num);
            Assert.Equal(2, bag.dPackCap[(int)EPlayerPackageType.ePorp]);
            Assert.Equal(30, bag.dPackCap[(int)EPlayerPackageType.eMaterial]);
            Assert.Equal(2, bag.GetCurWeight(EPlayerPackageType.ePorp));
            // Two kinds of props fill a capacity of two.
            Assert.Equal(ErrorCode.PROP_PACKAGE_FULL, bag.GetIsAvailablePack());

            // An update with count 0 takes the prop out.
            bag.UpdPropItem(new cellMap { id = 7002, num = 0 });
            Assert.False(bag.proppackage.ContainsKey(7002));
            Assert.Equal(ErrorCode.OK, bag.GetIsAvailablePack());

            // A second entry reply replaces the bag instead of adding to it.
            bag.UpdatePackage(stc.Player_pkg);
            Assert.Equal(2, bag.proppackage.Count);
            bag.ShutDown();
            Assert.Empty(bag.proppackage);
        }

        [Fact]
        public void EnergyIsSimulatedUpToTheLevelCap()
        {
            user_level_info.dataMap[7] = new user_level_info.user_level_info_data { energy = 10 };
            recover_info.dataMap[1] = new recover_info.recover_info_data { recover_time = 5 };
            try
            {
                LocalUserData user = FreshUser();
                ITimer timer = TimerFactory.GetInstance();
                // Energy 8 of 10; the next point comes in 60 s (energyRecoveryTime).
                user.NetUpdata_Meta(ParseEntry().Meta, false);

                timer.Update(59999f, 59999f);
                Assert.Equal(0, PowerTime.GetInstance().simulatePower);
                timer.Update(1f, 1f);
                Assert.Equal(1, PowerTime.GetInstance().simulatePower);

                // Then one point each recover_time minutes (5 min = 300 s), up to the cap.
                timer.Update(299999f, 299999f);
                Assert.Equal(1, PowerTime.GetInstance().simulatePower);
                timer.Update(1f, 1f);
                Assert.Equal(2, PowerTime.GetInstance().simulatePower);
                timer.Update(300000f, 300000f);
                timer.Update(300000f, 300000f);
                Assert.Equal(2, PowerTime.GetInstance().simulatePower);

                // A new meta from the server holds the real energy: the simulation starts again.
                user.NetUpdata_Meta(ParseEntry().Meta, false);
                Assert.Equal(0, PowerTime.GetInstance().simulatePower);
            }
            finally
            {
                user_level_info.dataMap.Remove(7);
                recover_info.dataMap.Remove(1);
                TimerFactory.GetInstance().Shutdown();
            }
        }

        [Fact]
        public void StaminaCountdownRunsDownByTheTimersSeconds()
        {
            LocalUserData user = FreshUser();
            playerMeta meta = ParseEntry().Meta;
            meta.staminaRecoveryTime = 3;
            user.NetUpdata_Meta(meta, false);
            Assert.Equal(3f, user.Roblist.timeLength);

            ITimer timer = TimerFactory.GetInstance();
            timer.Update(1000f, 1000f);
            Assert.Equal(2f, user.Roblist.timeLength);
            timer.Update(1000f, 1000f);
            timer.Update(1000f, 1000f);
            Assert.Equal(0f, user.Roblist.timeLength);
            // At 0 the countdown stops; no later tick takes it below 0.
            timer.Update(1000f, 1000f);
            timer.Update(1000f, 1000f);
            Assert.Equal(0f, user.Roblist.timeLength);
            TimerFactory.GetInstance().Shutdown();
        }

        [Theory]
        // A card is rank * 10 + suit (1 diamond .. 4 spade), the ace is rank 14.
        [InlineData(new[] { 21, 32, 53, 94, 134 }, EShowHand.eNo_pair)]
        [InlineData(new[] { 21, 22, 53, 94, 134 }, EShowHand.eOne_pair)]
        [InlineData(new[] { 21, 22, 53, 54, 134 }, EShowHand.eTwo_pairs)]
        [InlineData(new[] { 21, 22, 23, 54, 134 }, EShowHand.eThree_of_a_kind)]
        [InlineData(new[] { 51, 62, 73, 84, 94 }, EShowHand.eStraight)]
        [InlineData(new[] { 22, 32, 52, 92, 132 }, EShowHand.eFlush_club)]
        [InlineData(new[] { 21, 22, 23, 54, 52 }, EShowHand.eFull_house)]
        [InlineData(new[] { 21, 22, 23, 24, 134 }, EShowHand.eFour_of_a_kind)]
        [InlineData(new[] { 23, 33, 43, 53, 143 }, EShowHand.eStraight_flush_heart)]
        [InlineData(new[] { 104, 114, 124, 134, 144 }, EShowHand.eRoyal_flush_spade)]
        // A negative card (Card.eN*) breaks the flush and the straight.
        [InlineData(new[] { 24, 34, 44, 54, -114 }, EShowHand.eNo_pair)]
        public void FiveCardsMakeTheirShowHand(int[] cards, EShowHand hand)
        {
            List<int> list = new List<int>(cards);
            list.Sort(Formula_cs.SortCards);
            Assert.Equal(hand, Formula.CalculateShowHand(list));
        }
    }
}
