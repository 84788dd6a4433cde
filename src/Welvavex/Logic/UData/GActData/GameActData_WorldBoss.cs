/*
 * Holds the client-side world boss state: fight options, revive and inspire counts, boss hp,
 * per-attack rewards, the damage ranking and the last fight log, mostly as plain get/set
 * properties. The boss configuration row, worldBossData, is picked by weekday through SetBossData
 * and swapped by ChangeBossData when the server day differs, and HeroId is resolved lazily from
 * that row. OnceAttackDamage also feeds the running damage total. Two helpers format damage as a
 * percentage and seconds as minutes and seconds.
 */
using System.Collections.Generic;
using ZensaRix.NetWork;
using ZensaRix.Db;
using ZensaRix.Util;

namespace Welvavex.Logic.UData.GActData
{

    public partial class GameActData
    {
        #region 世界boss World Boss
        private bool autoFight;
        private int reLiveNum;
        private bool iskiller;
        private int bossHpMax;
        private int bossHp;
        private int diamondInspire;
        private int goldInspire;
        private int reliveTime;
        private int onceAttackDamage;
        private int allAttackDamage;
        private int onceAttackExp;
        private int onceAttackGold;
        private int heroId;
        private List<bossRank> damageRank = new List<bossRank>();
        private List<itemInfo> rewardItems = new List<itemInfo>();
        private List<formInfo> npcForms = new List<formInfo>();
        private STClastBossFightLog logData = new STClastBossFightLog();
        private int weekDay = -1;
        private stage_activity_info.stage_activity_info_data worldBossData = new stage_activity_info.stage_activity_info_data();

        public bool AutoFight_worldBoss
        {
            get { return autoFight; }
            set { autoFight = value; }
        }

        public int ReLiveNum
        {
            get { return reLiveNum; }
            set { reLiveNum = value; }
        }

        public bool IsKiller
        {
            get { return iskiller; }
            set { iskiller = value; }
        }

        public int BossHpMax
        {
            get { return bossHpMax; }
            set { bossHpMax = value; }
        }

        public int BossHp
        {
            get { return bossHp; }
            set { bossHp = value; }
        }

        public List<bossRank> DamageRank
        {
            get { return damageRank; }
            set { damageRank = value; }
        }

        public List<itemInfo> RewardItems
        {
            get { return rewardItems; }
            set { rewardItems = value; }
        }

        public int DiamondInspire
        {
            get { return diamondInspire; }
            set { diamondInspire = value; }
        }

        public int GoldInspire
        {
            get { return goldInspire; }
            set { goldInspire = value; }
        }

        public int ReliveTime
        {
            get { return reliveTime; }
            set { reliveTime = value; }
        }

        public List<formInfo> NpcForms
        {
            get { return npcForms; }
            set { npcForms = value; }
        }

        public STClastBossFightLog WorldBossReportData
        {
            get { return logData; }
            set { logData = value; }
        }

        public int WeekDay
        {
            get { return weekDay; }
            set { weekDay = value; }
        }

        /// <summary>
        /// 单次攻击伤害 同时累加到总伤害
        /// </summary>
        public int OnceAttackDamage
        {
            get { return onceAttackDamage; }
            set
            {
                // Each set also adds the value to allAttackDamage. Example: from a total of 0,
                // setting 100 then 250 leaves 350; assigning AlleAttackDamage resets the total.
                onceAttackDamage = value;
                allAttackDamage += value;
            }
        }

        public int AlleAttackDamage
        {
            get { return allAttackDamage; }
            set { allAttackDamage = value; }
        }

        public int OnceAttackExp
        {
            get { return onceAttackExp; }
            set { onceAttackExp = value; }
        }

        public int OnceAttackGold
        {
            get { return onceAttackGold; }
            set { onceAttackGold = value; }
        }

        public int HeroId
        {
            get
            {
                // heroId 0 means not yet resolved; it is read from the first act form row of the
                // boss's form_id and cached, so a later change of WorldBossData keeps the old hero
                // until heroId is set back to 0.
                if (heroId == 0)
                {
                    act_form_info.act_form_info_data tFormData = Formula_cs.GetActFormInfoByActId(worldBossData.form_id)[0];
                    heroId = tFormData.hero_id;
                }
                return heroId;
            }
            set { heroId = value; }
        }

        public stage_activity_info.stage_activity_info_data WorldBossData
        {
            get { return worldBossData; }
            set { worldBossData = value; }
        }

        /// <summary>
        /// 设置世界boss数据 wd为-1时使用服务器时间的星期
        /// </summary>
        /// <param name="wd">Week day.</param>
        public void SetBossData(int wd = -1)
        {
            weekDay = wd;
            string tDayStr = weekDay.ToString();
            // With an explicit wd the lookup key is its digits, for example "3"; with -1 it is the
            // DayOfWeek name of the server time, for example "Monday", and weekDay itself stays
            // -1.
            if (weekDay == -1)
            {
                tDayStr = Formula_cs.GetLongToDateTime(long.Parse(LocalUserData.GetInstance().serverTime)).DayOfWeek.ToString();
            }
            worldBossData = Formula_cs.GetWorldBossInfoByWeekDay(tDayStr);
        }

        public void ChangeBossData()
        {
            string tDayStr = weekDay.ToString();
            System.DateTime tServerTime = Formula_cs.GetLongToDateTime(LocalUserData.GetInstance().realToServerTime);
            string tCurDayStr = tServerTime.DayOfWeek.ToString();
            // The current day is taken from realToServerTime as a DayOfWeek name and compared with
            // weekDay's digits; when they differ the row for the current day is loaded, and
            // weekDay is left unchanged.
            if (tCurDayStr != tDayStr)
            {
                worldBossData = Formula_cs.GetWorldBossInfoByWeekDay(tCurDayStr);
            }
        }

        /// <summary>
        /// 伤害百分比 保留一位小数 最小0.1%
        /// </summary>
        public string GetdamagePersent(int damage, int hpMax)
        {
            // Rounded to one decimal by formatting with "0.0" and parsing back. Example: 3 of
            // 10000 gives 0.03, which rounds to 0 and is lifted to 0.1, so "0.1%"; 2500 of 10000
            // gives "25%".
            float tPercent = damage / (float)hpMax * 100f;
            float tResult = float.Parse(tPercent.ToString("0.0"));
            if (tResult == 0f)
            {
                tResult = 0.1f;
            }
            return tResult.ToString() + "%";
        }

        /// <summary>
        /// 秒数转换为 分:秒
        /// </summary>
        public string GetTime(int time)
        {
            // Hours are dropped by the modulo 3600. Example: 3725 seconds leave 125, which gives 2
            // minutes and 5 seconds, "02:05".
            int tMinute = time % 3600 / 60;
            int tSecond = time % 3600 % 60;
            string tMinuteStr = tMinute.ToString();
            string tSecondStr = tSecond.ToString();
            if (tMinute < 10)
            {
                tMinuteStr = "0" + tMinuteStr;
            }
            if (tSecond < 10)
            {
                tSecondStr = "0" + tSecondStr;
            }
            return tMinuteStr + ":" + tSecondStr;
        }
        #endregion
    }

}
