using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using ZensaRix.Db;
using ZensaRix.Res;
using ZensaRix.Time;
using Welvavex.Logic;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;

namespace Welvavex.Tests
{
    /// <summary>
    /// The battle code: its formulas, its target search, the death of a legion and a whole
    /// battle of two small forms (side A: one legion; side B: two legions, one near and one
    /// far) run to its end. The forms are pve forms (form 1 for A, 2 for B) of a warrior hero
    /// leading three soldiers, on a database built from the shipped schema; the battle is set
    /// up and started as StageBattle_Perform does for its two pve forms.
    /// </summary>
    [Collection("Engine")]
    public class BattleTests
    {
        const int HeroRole = 101;       // brain eHeroWarrior, role type hero
        const int SoldierRole = 201;    // brain eWarrior, role type soldier
        const int Card = 1;             // the hero's card: its stats grow from role_info by card_grade_info
        const int NormalAttack = 1;     // skill_id1 of both roles: the normal attack at 100%

        [Fact]
        public void NormalAttackDamageIsAttackLessDefenceAtLeastATenth()
        {
            Property op = new Property();
            op.mPhAtk = 1000f;
            op.common_atk_phy_ratio = 100f;
            op.CommonDamage_Base = new ActorAttack(EAttackBaseType.ePhy, 0f);
            Property dp = new Property();

            dp.mPhDef = 200f;
            Assert.Equal(800f, PropertyUtil.GetBaseDamage(op, dp));
            dp.mPhDef = 950f;
            Assert.Equal(100f, PropertyUtil.GetBaseDamage(op, dp));         // the tenth wins
            dp.mPhDef = RoleCommonDef.IMMUNIZE_DEFENSE;
            Assert.Equal(0f, PropertyUtil.GetBaseDamage(op, dp));           // immune
        }

        [Fact]
        public void SkillDamageIsAttenuatedByDefence()
        {
            Property op = new Property();
            op.mPhAtk = 300f;
            op.SkillDamage_Base = new ActorAttack(EAttackBaseType.ePhy, 0f);
            Property dp = new Property();
            dp.mPhDef = 100f;
            Assert.Equal(0.75f, PropertyUtil.CalDebuffFactor(op, dp), 3);   // 300 / (300 + 100)
        }

        [Fact]
        public void TargetSearchTakesTheNearestLivingEnemyLegion()
        {
            using (BattleWorld world = new BattleWorld())
            {
                Legion hero = world.Team.GetLegionById(EPlayerSide.ePlayerA, 1);
                SearchData data = new SearchData();
                data.side = (int)EPlayerSide.ePlayerB;
                data.condition = (int)ESearchCondition.eMinDis;
                data.count = 1;
                data.HeroObj = hero;
                List<object> found = BattleSearchFilter.GetInstance().Search(data);

                Assert.Single(found);
                Assert.Same(world.Team.GetLegionById(EPlayerSide.ePlayerB, 1), found[0]);  // the near one

                data.condition = (int)ESearchCondition.eMaxDis;
                data.count = 0;
                found = BattleSearchFilter.GetInstance().Search(data);
                Assert.Equal(2, found.Count);
                Assert.Same(world.Team.GetLegionById(EPlayerSide.ePlayerB, 2), found[0]);
            }
        }

        // The legions' target choice ranks the enemy careers by the attacker's own table (lower
        // first): warriors take warriors, mages shields, archers mages, shields archers.
        [Fact]
        public void EachCareerRanksItsTargetsByItsOwnTable()
        {
            Assert.Equal(0, CAttackPriority.priority[ESoldierCarceer.eWarrior][ESoldierCarceer.eWarrior]);
            Assert.Equal(0, CAttackPriority.priority[ESoldierCarceer.eMaster][ESoldierCarceer.eShiled]);
            Assert.Equal(0, CAttackPriority.priority[ESoldierCarceer.eArchor][ESoldierCarceer.eMaster]);
            Assert.Equal(0, CAttackPriority.priority[ESoldierCarceer.eShiled][ESoldierCarceer.eArchor]);
        }

        [Fact]
        public void ALegionDiesWithItsTeamsAndALastDeathEndsTheBattle()
        {
            using (BattleWorld world = new BattleWorld())
            {
                Legion legion = world.Team.GetLegionById(EPlayerSide.ePlayerB, 1);
                Assert.True(legion.IsAlive());

                world.Team.KillAll(EPlayerSide.ePlayerB, true);
                world.Run(2f);

                Assert.False(legion.IsAlive());
                Assert.False(world.Team.GetLegionById(EPlayerSide.ePlayerB, 2).IsAlive());
                Assert.Equal(EPlayerSide.ePlayerA, world.Winner);
                Assert.Equal("A", BattleResult.GetInstance().side);
            }
        }

        [Fact]
        public void TwoSmallFormsFightToTheEnd()
        {
            using (BattleWorld world = new BattleWorld())
            {
                world.Fight();
                world.Run(120f);

                // Side B has twice the men: it wins, and side A has lost its only legion.
                Assert.Equal(EPlayerSide.ePlayerB, world.Winner);
                Assert.False(world.Team.GetLegionById(EPlayerSide.ePlayerA, 1).IsAlive());
                Assert.True(world.Team.GetLegionById(EPlayerSide.ePlayerB, 1).IsAlive()
                    || world.Team.GetLegionById(EPlayerSide.ePlayerB, 2).IsAlive());
                // The reports are kept by side: A's under winReport, B's under loseReport.
                BattleResultInfo lostA = BattleResult.winReport[EBrainType.eMax];
                Assert.Equal(4f, lostA.GetAll());
                Assert.Equal(4f, lostA.GetDie());                             // every man of A died
                BattleResultInfo lostB = BattleResult.loseReport[EBrainType.eMax];
                Assert.Equal(8f, lostB.GetAll());
                Assert.True(lostB.GetDie() < 8f);                               // B came through
            }
        }

        /// <summary>
        /// The database, the forms, the battle data of the legions and the two loaded groups;
        /// Fight starts the battle as StageBattle.Play does; Run drives the frame loop and the
        /// timers until the battle has a winner or the time is up.
        /// </summary>
        class BattleWorld : IDisposable
        {
            public IBattleTeam Team;
            public EPlayerSide Winner = EPlayerSide.ePlayerCount;

            public BattleWorld()
            {
                // The battle's scene: loading it drops what an earlier battle left (its pooled roles too).
                Application.LoadLevel("Battle_Scene_500");
                string dataPath = Path.Combine(Path.GetTempPath(), "battle_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dataPath);
                EngineHost.DataPath = dataPath;
                string dbDir = IResFact.Inst().GetResPath(EResPathType.CC_EDITOR);
                Directory.CreateDirectory(dbDir);
                using (var conn = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + dbDir + "/static_client.bytes;Pooling=False"))
                {
                    conn.Open();
                    var cmd = conn.CreateCommand();
                    cmd.CommandText = File.ReadAllText(SchemaFile());
                    cmd.ExecuteNonQuery();
                    Insert(conn, "role_info", Role(HeroRole, "hero", EBrainType.eHeroWarrior, 1, 2000, 120));
                    Insert(conn, "role_info", Role(SoldierRole, "soldier", EBrainType.eWarrior, 0, 300, 40));
                    Insert(conn, "skill_info", new Dictionary<string, object> { { "id", NormalAttack }, { "skill_effect_ratio", 100 } });
                    Insert(conn, "card_info", new Dictionary<string, object> { { "id", Card } });
                    Insert(conn, "card_grade_info", new Dictionary<string, object> { { "id", 1 }, { "base_up11", 100 } });
                }
                DataBaseMgr.GetInstance().Start();
                role_info.LoadAllData();
                skill_info.LoadAllData();
                card_info.LoadAllData();
                card_grade_info.LoadAllData();

                // The art a soldier's prefab would carry: its sprite animator's Root, and the
                // battle scene's main camera that the animator faces.
                foreach (string art in new[] { "soldier", "soldier_enemy" })
                {
                    GameObject prefab = (GameObject)Resources.Load(art);
                    prefab.GetComponent<SixWayAnim>().Root = prefab;
                }
                GameObject camera = new GameObject("MainCamera_Battle");
                camera.tag = "MainCamera";
                camera.AddComponent<Camera>();

                // Grid cells: x from the centre column, z from side B's edge (side A's is mirrored).
                LocalUserData.GetInstance().pveFormDatasDic[1] = new List<PveFormInfoData> { Form(1, 0f, 0f, 3) };
                LocalUserData.GetInstance().pveFormDatasDic[2] = new List<PveFormInfoData> { Form(2, 0f, 6f, 3), Form(2, 6f, 0f, 3) };

                StageBattleFactory.SetStageBattle(StageBattle.GetInstance());
                BattleData data = BattleData.GetInstance();
                data.InitData();
                data.stageType = ELevelType.ePveLevel;
                data.PveLevelID = 2;
                int legionId = 1;
                foreach (PveFormInfoData form in LocalUserData.GetInstance().pveFormDatasDic[1])
                {
                    RoleData role = Formula_cs.GetRoleDataByPveFormList(form.pveFormInfoData, false);
                    data.playerRoleDic[legionId] = role;
                    data.AddPlayerLegion(legionId++, role);
                }
                data.InitEnemyRoleDic();
                BattleTeamUtil.BattleCenter = Vector3.zero;
                Team = IBattleTeamFactory.GetInstance();
                Team.SetPlayerPos(EPlayerSide.ePlayerA, new Vector3(0f, 0f, -20f));
                Team.SetPlayerPos(EPlayerSide.ePlayerB, new Vector3(0f, 0f, 20f));
                Team.SetPlayerFightState(EPlayerSide.ePlayerA, EGroupState.eOffense);
                Team.SetPlayerFightState(EPlayerSide.ePlayerB, EGroupState.eDefense);
                Team.LoadFormInfo(EFormInfoType.ePveForm, EPlayerSide.ePlayerA, 1, ELevelType.ePveLevel);
                Team.LoadFormInfo(EFormInfoType.ePveForm, EPlayerSide.ePlayerB, 2, ELevelType.ePveLevel);
                Team.AttachOnBattleEndCb(side => Winner = side);
            }

            public void Fight()
            {
                BattleData.GetInstance().Play();
                BattleData.GetInstance().SetTime(StageBattle.BattleTimeLimit);
                Team.Fight();
            }

            public void Run(float seconds)
            {
                for (float t = 0f; t < seconds && EPlayerSide.ePlayerCount == Winner; t += 0.05f)
                {
                    EngineHost.Tick(0.05f);
                    TimerFactory.GetInstance().Update(50f, 50f);
                }
            }

            public void Dispose()
            {
                Team.Destroy();
                BattleData.GetInstance().Quit();
                LocalUserData.GetInstance().pveFormDatasDic.Remove(1);
                LocalUserData.GetInstance().pveFormDatasDic.Remove(2);
                DataBaseMgr.GetInstance().Shutdown();
                TimerFactory.GetInstance().Shutdown();
            }

            static PveFormInfoData Form(int levelId, float x, float z, int soldiers)
            {
                PveFormInfoData data = new PveFormInfoData();
                data.pveFormInfoData = new pve_form_list.pve_form_list_data();
                data.pveFormInfoData.level_id = levelId;
                data.pveFormInfoData.hero_id = HeroRole;
                data.pveFormInfoData.army_id = SoldierRole;
                data.pveFormInfoData.card_id = Card;
                data.pveFormInfoData.member_num = soldiers;
                data.pveFormInfoData.pos_x = x;
                data.pveFormInfoData.pos_z = z;
                data.pveFormInfoData.team_type = 1;
                data.pveFormInfoData.level = 1;
                data.pveFormInfoData.quality = 1;
                data.pveFormInfoData.grade = 1;
                data.pveFormInfoData.star = 1;
                data.pveFormInfoData.wave = 1;
                data.pveFormInfoData.status = (int)EFightState.eOffense;
                data.heroInfo = role_info.GetDataById(HeroRole);
                data.armyInfo = role_info.GetDataById(SoldierRole);
                return data;
            }

            static Dictionary<string, object> Role(int id, string name, EBrainType brain, int roleType, int hp, int atk)
            {
                return new Dictionary<string, object> {
                    { "id", id }, { "base_name", name }, { "avatar_name", name }, { "brain_type", (int)brain },
                    { "role_type", roleType }, { "soldiers_career", 1 }, { "hp", hp }, { "ph_atk", atk }, { "ph_def", 10 },
                    { "hit_rate", 100 }, { "common_atk_type", (int)EAttackBaseType.ePhy }, { "common_atk_ph_ratio", 100 },
                    { "move_speed", 10 }, { "attack_speed", 100 }, { "max_attack_scope", 3 }, { "search_scope", 50 },
                    { "space", 1 }, { "bullet_res", "NULL" }, { "skill_id1", NormalAttack } };
            }

            /// <summary>
            /// A row of the table: every column 0 or "", then the given ones.
            /// </summary>
            static void Insert(Microsoft.Data.Sqlite.SqliteConnection conn, string table, Dictionary<string, object> values)
            {
                Dictionary<string, object> row = new Dictionary<string, object>();
                var info = conn.CreateCommand();
                info.CommandText = "PRAGMA table_info(" + table + ")";
                using (var reader = info.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row[reader.GetString(1)] = reader.GetString(2).ToUpperInvariant() == "TEXT" ? (object)"" : 0;
                    }
                }
                foreach (var kv in values)
                {
                    row[kv.Key] = kv.Value;
                }
                var insert = conn.CreateCommand();
                insert.CommandText = "INSERT INTO " + table + " (" + string.Join(",", row.Keys) + ") VALUES (@"
                    + string.Join(",@", row.Keys) + ")";
                foreach (var kv in row)
                {
                    insert.Parameters.AddWithValue("@" + kv.Key, kv.Value);
                }
                insert.ExecuteNonQuery();
            }

            static string SchemaFile([CallerFilePath] string thisFile = "")
            {
                return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "src", "ZensaRix", "Db", "schema.sql"));
            }
        }
    }
}
