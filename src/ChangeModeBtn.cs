/*
 * Toolbar button that switches between the edit group and the play group: each click swaps which
 * one is active and updates the child label's text. The starting mode is play.
 */
using UnityEngine;

//切换可编辑模式。
public class ChangeModeBtn : MonoBehaviour {
	
	public GameObject EditorGrp;				//编辑模式节点。
	public GameObject PlayGrp;					//游戏模式节点。
	
	private enum EMode
	{
		eEditorMode,							//编辑节点模式
		ePlayMode,								//游戏节点模式
	}
	
	private EMode curMode = EMode.ePlayMode;	//当前所在的节点模式。
	
	
	void Start () {
		RefreshUI ();
	}
	
	void OnClick () 
	{
		ToggleMode ();
	}
	
	void ToggleMode () 
	{
		curMode = (curMode == EMode.eEditorMode) ? EMode.ePlayMode : EMode.eEditorMode;
		RefreshUI ();
	}
	
	void RefreshUI()
	{
		// Reads the first UILabel found on this object or its children.
		UILabel label = transform.GetComponentInChildren<UILabel> ();
		
		if (curMode == EMode.eEditorMode) 
		{
			PlayGrp.SetActive (false);
			EditorGrp.SetActive (true);
			label.text = "Edit Mode";
		} 
		else if (curMode == EMode.ePlayMode)
		{
			PlayGrp.SetActive (true);
			EditorGrp.SetActive (false);
			label.text = "Play Mode";
		}
	}

}
