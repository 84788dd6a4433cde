using UnityEngine;

namespace Welvavex.Logic.BattleTeam.BattleAssist.Impl
{
    /// <summary>
    /// Watches two objects each frame and, once srcGo has come within arriveDis of targetGo,
    /// calls back once with this object, srcGo and targetGo.
    /// </summary>
    public class DisCheckerCallBackMono : MonoBehaviour
    {
        public delegate void OnArrive(GameObject thisGo, GameObject srcGo, GameObject targetGo);

        public float arriveDis = 1f;
        private OnArrive onArrive;
        private GameObject srcGo;
        private GameObject targetGo;

        public void StartCheck(OnArrive cb, GameObject aSrcGo, GameObject aTargetGo)
        {
            onArrive = cb;
            srcGo = aSrcGo;
            targetGo = aTargetGo;
        }

        void Update()
        {
            if (null == onArrive || null == srcGo || null == targetGo)
            {
                return;
            }
            Vector3 dis = targetGo.transform.position - srcGo.transform.position;
            dis.y = 0;
            if (dis.sqrMagnitude > arriveDis * arriveDis)
            {
                return;
            }
            OnArrive cb = onArrive;
            onArrive = null;
            cb(gameObject, srcGo, targetGo);
        }
    }
}
