/*
 * Builds the backend.gloryHandler.gainSupply request from two integers and a list of integers.
 * DeserializeObject writes gloryStageID and index, then copies ids element by element, in order,
 * into a List<object> added under the key ids.
 */
using System ;
using System.Collections.Generic ;
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTSgainSupply : CTSObject
{
	private int gloryStageID;
	private int index;
	/// <summary>
	/// Starts empty, so an untouched request sends an empty ids array; assigning null through Ids
	/// drops the key entirely.
	/// </summary>
	private System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>(); //支援小兵列表

public CTSgainSupply() : base("backend.gloryHandler.gainSupply")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("gloryStageID", gloryStageID);
    _jobject.Add("index", index);
    if (ids != null)
    {
        List<object> _int_ids1 = new List<object>() ;
        for(int i=0; i< ids.Count; ++i)
        {
            _int_ids1.Add(ids[i]) ;
        }
        _jobject.Add("ids", _int_ids1) ; //支援小兵列表
    }
    return _jobject;
}

public int GloryStageID
{
	get{return gloryStageID;}
	set{gloryStageID = value;}
}
public int Index
{
	get{return index;}
	set{index = value;}
}
public System.Collections.Generic.List<int> Ids
{
	get{return ids;}
	set{ids = value;}
}
} //class
} // namespace
