/*
 * Exposes the shared IGameNet by forwarding to GameNetBaseImp.GetInstance().
 */
using UnityEngine;

namespace Welvavex.Logic.NetWork
{
    public class IGameNetFactory
    {
        public static IGameNet GetInstance()
        {
            return GameNetBaseImp.GetInstance();
        }
    }
}
