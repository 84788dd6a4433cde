/*
 * Attack event payload whose Damage setter also keeps a running total, readable through Allamage.
 */
namespace Welvavex.Logic.Util
{
    using Welvavex.Logic.Role;
    using ZensaRix.Event;

    public class Event_NormalAttacked : EventDataBase
    {
        /// <summary>
        /// Sum of every value assigned to Damage on this instance; only the Damage setter changes
        /// it.
        /// </summary>
        private float mAllDamage;
        private float mDamage;
        private IActor mAttackActor;
        public const int EVENT_ID = 600;

        public Event_NormalAttacked()
            : base(EVENT_ID)
        {
        }

        public IActor AttackActor
        {
            get
            {
                return this.mAttackActor;
            }
            set
            {
                this.mAttackActor = value;
            }
        }

        public float Allamage
        {
            get
            {
                return this.mAllDamage;
            }
        }

        public float Damage
        {
            get
            {
                return this.mDamage;
            }
            // Example: setting Damage to 10 and then 5 leaves Damage at 5 and Allamage at 15;
            // assigning the same value twice counts it twice.
            set
            {
                this.mDamage = value;
                this.mAllDamage += this.mDamage;
            }
        }
    }
}
