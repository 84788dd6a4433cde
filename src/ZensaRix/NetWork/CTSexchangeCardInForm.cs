/*
 * Builds the backend.cardHandler.exchangeCardInForm request from three integers set through
 * properties. DeserializeObject writes formPos, cardIndex and formID into a new JsonObject in that
 * order, each defaulting to 0 if never assigned.
 */
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSexchangeCardInForm : CTSObject
{
	private int formPos; //卡牌在队伍中的位置
	private int cardIndex; //卡牌的索引
	private int formID; //队伍ID

public CTSexchangeCardInForm() : base("backend.cardHandler.exchangeCardInForm")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("formPos", formPos); //卡牌在队伍中的位置
    _jobject.Add("cardIndex", cardIndex); //卡牌的索引
    _jobject.Add("formID", formID); //队伍ID
    return _jobject;
}

public int FormPos
{
	get{return formPos;}
	set{formPos = value;}
}
public int CardIndex
{
	get{return cardIndex;}
	set{cardIndex = value;}
}
public int FormID
{
	get{return formID;}
	set{formID = value;}
}
} //class
} // namespace
