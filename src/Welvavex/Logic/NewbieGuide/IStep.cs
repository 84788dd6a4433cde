/*
 * Declares one newbie-guide step, which the step manager enters and later exits.
 */
using UnityEngine;
using ZensaRix.Util;

namespace Welvavex.Logic.NewbieGuide
{
	public interface IStep
	{
        void Enter();
        void Exit();
    }
}
