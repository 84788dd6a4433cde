/*
 * Accumulates two running float totals, a die count and an overall count, that can be summed from
 * raw values or from another instance.
 */
namespace Welvavex.Logic.BattleTeam.Imple
{
    public class BattleResultInfo
    {
        /// <summary>
        /// Die and all are indices into info, 0 and 1 by default, so each getter and Add reads and
        /// writes through them.
        /// </summary>
        public int die;
        public int all = 1;
        protected float[] info = new float[2];
        public BattleResultInfo(float _die, float _all)
        {
            info[die] = _die;
            info[all] = _all;
        }

        public float GetDie()
        {
            return info[die];
        }

        public float GetAll()
        {
            return info[all];
        }

        public void Add(float _die, float _all)
        {
            info[die] += _die;
            info[all] += _all;
        }

        public void Add(BattleResultInfo _info)
        {
            // Reads the other instance's array at this instance's die and all indices.
            Add(_info.info[die], _info.info[all]);
        }

        ~BattleResultInfo()
        {
        }
    }
}
