using SimpleJson ;

namespace ZensaRix.NetWork
{
/// <summary>
/// Ten-draw gacha. Only the type is sent, which uses the same 1 to 4 range as the single draw.
/// </summary>
public class CTSgacha10 : CTSObject
{
	private int gachaType; //1：魂盒扭蛋 2：道具扭蛋 3：小兵扭蛋 4：装备扭蛋

public CTSgacha10() : base("backend.gachaHandler.gacha10")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("gachaType", gachaType); //1：魂盒扭蛋 2：道具扭蛋 3：小兵扭蛋 4：装备扭蛋
    return _jobject;
}

public int GachaType
{
	get{return gachaType;}
	set{gachaType = value;}
}
} //class
} // namespace
