/*
 * A card-details frame that adds no behavior of its own: each lifecycle override only calls its
 * base, except OnLoadAsset, which also requests the NewCardDetails prefab.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.MLan;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.Util;
using ZensaRix.Util;
using ZensaRix.Plat;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Time;

namespace Welvavex.Logic.UI.Frame
{
	/*兵种基类Frame
	 * */
	public class SoldierBaseFrame : RoleAttribBaseFrame
	{

		public SoldierBaseFrame (int id) : base (id)
		{
		}

		public override void OnInitOnce ()
		{
			base.OnInitOnce ();
		}

		public override void OnActive ()
		{
			base.OnActive ();
		}

		public override void OnDeactive ()
		{
			base.OnDeactive ();

		}


		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			// The base load runs first, then this prefab is requested with OnLoadFinished as the
			// callback, which the base overrides.
			IResFact.Inst ().LoadAssetAsync ("UI/Prefab/Layer_Background/NewCardDetails.prefab", this, "OnLoadFinished");
		}

		/// <summary>
		/// Adds no handling of its own, so the loaded asset goes straight to the base override.
		/// </summary>
		protected override void OnLoadFinished (string name, AssetRef asset)
		{
			base.OnLoadFinished (name, asset);

		}

		/// <summary>
		/// Redraws only through the base, since this subclass keeps no state of its own.
		/// </summary>
		public override void RefreshUI ()
		{
			base.RefreshUI ();
		}
	}
}
