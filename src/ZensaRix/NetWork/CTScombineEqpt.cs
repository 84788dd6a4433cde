/*
 * Builds the backend.equipmentHandler.combineEqpt request from an integer ID plus three lists: two
 * of cellMap items and one of integers. DeserializeObject copies each non-null list into a new
 * List<object> and adds that list to the JsonObject. cellMap items are converted through their
 * toJsonObject method.
 */
using System.Collections.Generic ;
using SimpleJson ;

namespace ZensaRix.NetWork
{
public class CTScombineEqpt : CTSObject
{
	private int eqptID; //装备ID
	/// <summary>
	/// The lists start empty, so an untouched request sends empty arrays. The setters accept null,
	/// and a null list makes DeserializeObject omit that key.
	/// </summary>
	private System.Collections.Generic.List<cellMap> recipes = new System.Collections.Generic.List<cellMap>(); //配方
	private System.Collections.Generic.List<int> eqpts = new System.Collections.Generic.List<int>(); //消耗的装备ID
	private System.Collections.Generic.List<cellMap> props = new System.Collections.Generic.List<cellMap>(); //消耗的道具ID

public CTScombineEqpt() : base("backend.equipmentHandler.combineEqpt")
{
}

public override JsonObject DeserializeObject()
{
    JsonObject _jobject = new JsonObject();
    _jobject.Add("eqptID", eqptID); //装备ID
    if (recipes != null)
    {
        List<object> _cellMap_recipes1 = new List<object>() ;
        // Items go out in list order; for example, a recipes list holding two cellMap entries
        // yields a recipes array of their two toJsonObject results.
        for(int i=0; i< recipes.Count; ++i)
        {
            _cellMap_recipes1.Add(recipes[i].toJsonObject()) ;
        }
        _jobject.Add("recipes", _cellMap_recipes1) ; //配方
    }
    if (eqpts != null)
    {
        List<object> _int_eqpts2 = new List<object>() ;
        for(int i=0; i< eqpts.Count; ++i)
        {
            _int_eqpts2.Add(eqpts[i]) ;
        }
        _jobject.Add("eqpts", _int_eqpts2) ; //消耗的装备ID
    }
    if (props != null)
    {
        List<object> _cellMap_props3 = new List<object>() ;
        for(int i=0; i< props.Count; ++i)
        {
            _cellMap_props3.Add(props[i].toJsonObject()) ;
        }
        _jobject.Add("props", _cellMap_props3) ; //消耗的道具ID
    }
    return _jobject;
}

public int EqptID
{
	get{return eqptID;}
	set{eqptID = value;}
}
public System.Collections.Generic.List<cellMap> Recipes
{
	get{return recipes;}
	set{recipes = value;}
}
public System.Collections.Generic.List<int> Eqpts
{
	get{return eqpts;}
	set{eqpts = value;}
}
public System.Collections.Generic.List<cellMap> Props
{
	get{return props;}
	set{props = value;}
}
} //class
} // namespace
