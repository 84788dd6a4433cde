/*
 * Shows a result panel for one piece of equipment. OnLoadAsset loads the MessageBox_equip prefab
 * synchronously, instantiates it and makes it the frame root. OnActive subscribes the close
 * handler and fills the panel from the public data field, so a caller must assign that field
 * before activation. OnDeactive removes the handler, so repeated activations do not stack
 * subscriptions.
 */
using UnityEngine;

public class SyntheticSuccessFrame : ZensaRix.UI.GUIFrameDefaultImpl
{
    public SyntheticSuccessFrame (int id) : base (id)
	{
	}

	public override void OnInitOnce ()
	{
		base.OnInitOnce ();
	}

	public override void OnActive()
	{
		base.OnActive();
        ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseSyntheticSuccess] += CloseSyntheticEquip;
        Equip();
	}

	public override void OnDeactive()
	{
        ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseSyntheticSuccess] -= CloseSyntheticEquip;
		base.OnDeactive();
	}

    public override void OnLoadAsset()
    {
        base.OnLoadAsset();
        OnLoadFinshed(string.Empty, ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/MessageBox_equip.prefab"));
    }

    void OnLoadFinshed(string name, ZensaRix.Res.AssetRef asset)
    {
        GameObject go = InstantiateFrame(asset.Asset);
        // The frame adds a reference on the asset it was instantiated from, once the instance
        // exists.
        asset.AddRef();
        SetRoot(go);
    }

    public override void OnRelease()
    {
        base.OnRelease();
    }

    /// <summary>
    /// 关闭提炼成功UI界面
    /// </summary>
    /// <param name="btnGo"></param>
    /// <param name="obj"></param>
    /// <param name="command"></param>
    public void CloseSyntheticEquip(GameObject btnGo, UnityEngine.Object obj, string command)
    {
        ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eSyntheticSuccessFrame, true);
    }

    /// <summary>
    /// 设置要显示的装备数据
    /// </summary>
    public void Equip()
    {
        // Every lookup goes through GetRoot, so this only works after OnLoadAsset has set the
        // root. The name is a text key resolved through MLangMgr, and the same quality value is
        // applied to both the square and under sprites.
        GetRoot().transform.FindChild("Up/equip_name").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(data.equip_Info.name);
        GetRoot().transform.FindChild("Up/Equip_Icon/Icon").GetComponent<UISprite>().spriteName = data.equip_Info.skill_icon;
        GetRoot().transform.FindChild("Up/Equip_Icon/square").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)data.equip_Info.quality);
        GetRoot().transform.FindChild("Up/Equip_Icon/under").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)data.equip_Info.quality);
    }

    public Welvavex.Logic.UData.EquipData data;
}
