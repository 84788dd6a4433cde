/*
 * Shows a guide effect prefab as a frame and places it either on a target GameObject or at a fixed
 * position. The effect is loaded synchronously, instantiated and hidden, and OnActive then moves
 * it and makes it visible. When targetGo is set, a timer callback copies the target's position
 * onto the root, and OnDeactive removes that timer by its stored id.
 */
namespace Welvavex.Logic.UI.Frame
{
    public class HandsFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        UnityEngine.Vector3 _targetPos = UnityEngine.Vector3.zero;
        UnityEngine.GameObject _targetGo;
        int timerId;

        public HandsFrame(int id)
            : base(id)
        {

        }

        public UnityEngine.GameObject targetGo
        {
            get
            {
                return _targetGo;
            }
            set
            {
                _targetGo = value;
            }
        }

        public UnityEngine.Vector3 targetPos
        {
            get
            {
                return _targetPos;
            }
            set
            {
                _targetPos = value;
            }
        }

        public override bool IsReleaseAfterDeactive()
        {
            return true;
        }

        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }

        public override void OnActive()
        {
            base.OnActive();
            ZensaRix.Util.Logger.LogMsg("xxxxxxxxxxx OnActive HandsFrame");

            if (null != targetGo)
            {
                // targetGo takes precedence over targetPos, and both are read only at activation,
                // so they must be set first. The callback rechecks root and targetGo because
                // either can be gone by the time it runs; Unity's null comparison also treats a
                // destroyed target as null.
                ZensaRix.Time.TimerFactory.GetInstance().CreateAndStart(100, delegate
                {
                    if (null != root && null != targetGo)
                    {
                        root.transform.position = targetGo.transform.position;

                        if (!root.activeSelf)
                        {
                            root.SetActive(true);
                        }
                    }
                }, out timerId, true, true, false);
            }
            else
            {
                if (null != root)
                {
                    root.transform.position = targetPos;

                    if (!root.activeSelf)
                    {
                        root.SetActive(true);
                    }
                }
            }
        }

        public override void OnDeactive()
        {
            ZensaRix.Util.Logger.LogMsg("xxxxxxxxxxx OnDeactive HandsFrame");

            ZensaRix.Time.TimerFactory.GetInstance().Remove(timerId);

            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            ZensaRix.Util.Logger.LogMsg("xxxxxxxxxxx OnLoadAsset HandsFrame");

            base.OnLoadAsset();

            // Loaded synchronously, so root is already set when OnLoadAsset returns.
            OnLoadFinished(string.Empty, ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("Effect/FX_UI_guide.prefab"));
        }

        void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            asset.AddRef();

            UnityEngine.GameObject go = UnityEngine.GameObject.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            SetRoot(go);
            // Hidden at the origin so it is not seen before OnActive has moved it to its target.
            go.SetActive(false);
        }
    }
}
