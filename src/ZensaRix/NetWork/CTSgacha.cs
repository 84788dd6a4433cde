using SimpleJson ;

namespace ZensaRix.NetWork
{
/// <summary>
/// Single gacha draw. clickIndex is the chosen slot, and gachaType is 1 to 4 as the field comment
/// lists.
/// </summary>
public class CTSgacha : CTSObject
{
	private int clickIndex; //点击卡槽
	private int gachaType; //1：魂盒扭蛋 2：道具扭蛋 3：小兵扭蛋 4：装备扭蛋

public CTSgacha() : base("backend.gachaHandler.gacha")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("clickIndex", clickIndex); //点击卡槽
    // Values outside 1 to 4 are passed through unchecked.
    _jobject.Add("gachaType", gachaType); //1：魂盒扭蛋 2：道具扭蛋 3：小兵扭蛋 4：装备扭蛋
    return _jobject;
}

public int ClickIndex
{
	get{return clickIndex;}
	set{clickIndex = value;}
}
public int GachaType
{
	get{return gachaType;}
	set{gachaType = value;}
}
} //class
} // namespace
