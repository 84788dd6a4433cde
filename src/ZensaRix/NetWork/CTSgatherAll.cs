/*
 * Builds the backend.mapHandler.gatherAll request; DeserializeObject writes the two integer fields
 * goldQuantity and diamondQuantity into a new JsonObject, each 0 when its property was never set.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgatherAll : CTSObject
{
	private int goldQuantity; //金币最大限制数
	private int diamondQuantity; //钻石最大限制数

public CTSgatherAll() : base("backend.mapHandler.gatherAll")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("goldQuantity", goldQuantity); //金币最大限制数
    _jobject.Add("diamondQuantity", diamondQuantity); //钻石最大限制数
    return _jobject;
}

public int GoldQuantity
{
	get{return goldQuantity;}
	set{goldQuantity = value;}
}
public int DiamondQuantity
{
	get{return diamondQuantity;}
	set{diamondQuantity = value;}
}
} //class
} // namespace
