/*
 * Plain data holder for search parameters: integer side, type, condition, count and range, an
 * untyped hero object, and a withoutTower flag that starts as true.
 */
using System;

using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;
using ZensaRix.Util;

namespace Welvavex.Logic.BattleTeam
{
    public class SearchData
    {
        public int side;
        public int type;
        public int condition;
        public int count;
        public int range;
        public System.Object HeroObj;
        public bool withoutTower = true;
    }
}
