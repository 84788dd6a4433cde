/*
 * Shows the background text of the hero whose role data belongs to the current page. The text is
 * refreshed on activation and on every page change.
 */
namespace Welvavex.Logic.UI.Frame
{
    public class HeroBackGroundFrame : RoleAttribBaseFrame
    {
        public HeroBackGroundFrame(int id)
            : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();

            ReFresh();
        }

        public override void ChangePage()
        {
            ReFresh();
        }
        private void ReFresh()
        {
            // Guards calls made before the prefab has been instantiated; the text is then filled
            // on the next activation or page change.
            if (root == null)
            {
                return;
            }

            Welvavex.Logic.UData.RoleData roleInfo = GetRoleListRoleData(this.Page);
            UnityEngine.GameObject BackgroundLable =GetRoot().transform.FindChild("Description").gameObject;
            // background is passed to MLangMgr.GetText, and the returned text is what the
            // Description label displays.
            BackgroundLable.GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(roleInfo.roleHeroInfo.background);

            
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            OnLoadFinished(string.Empty, ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/HeroBackground.prefab"));
        }

        void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            // Takes a reference on the loaded asset; unlike the guide effect, the instance becomes
            // root without being hidden.
            asset.AddRef();

            UnityEngine.GameObject go = UnityEngine.GameObject.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            SetRoot(go);
        }
    }
}
