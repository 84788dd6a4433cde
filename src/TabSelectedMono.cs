/*
 * Tracks one tab's selected state, swaps its sprites, label colour and active object only when
 * manualSprite is on, and plays child particle and animation effects when it becomes selected.
 * Selected then raises onSelected with its id unless fromCb is set, which keeps group-driven
 * changes from calling back.
 */
using System;
using UnityEngine;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;

public class TabSelectedMono : MonoBehaviour 
{
	//defined
	public Boolean manualSprite = false;
	//components
	public UISprite selectedGameObject;
	public UISprite selectedIcon;
	public UILabel selectedLabel;
	public GameObject onSelectedEffect;	
	public GameObject selectedGo;
	//RES
	public string sele;
	public string UnSele;
	public string seleIcon;
	public string UnSeleIcon;
	public Color seleColor;
	public Color unSeleColor;
	//callback
	public OnSelect onSelected;
	//handled
	[HideInInspector]
	public int id;
	/// <summary>
	/// Starts true, so a tab reads as selected until Selected is first called.
	/// </summary>
	[HideInInspector]
	public Boolean curState = true;
	
	private void Awake()
	{
	}
	
	/// <summary>
	/// fromCb suppresses onSelected; the group uses it when it changes a tab itself.
	/// </summary>
	public void Selected(Boolean selected, Boolean withEffect = true, Boolean fromCb = false)
	{
		// Set before UpdateState, which reads curState to choose the visuals.
		curState = selected;
		UpdateState();
		// Effects play only on selection; deselecting never triggers them.
		if (withEffect && selected && null != onSelectedEffect)
		{
			ParticleSystem pcle = onSelectedEffect.GetComponentInChildren(typeof(ParticleSystem)) as ParticleSystem;
			if (null != pcle)
			{
				pcle.Play(true);
			}
			Animation ani = onSelectedEffect.GetComponentInChildren(typeof(Animation)) as Animation;
			if (null != ani)
			{
				ani.Play();
			}
		}
		if (onSelected != null && !fromCb)
		{
			onSelected(selected, id);
		}
	}
	
	public void UpdateState()
	{		
		// With manualSprite off the visuals are not touched here and curState only records the
		// state.
		if (!manualSprite)
		{
			return;
		}		
		if (null != selectedGameObject)
		{
			selectedGameObject.spriteName = curState? sele : UnSele;
		}
		if (null != selectedIcon)
		{
			selectedIcon.spriteName = curState? seleIcon : UnSeleIcon;
		}
		if (null != selectedLabel)
		{
			selectedLabel.color = curState ? seleColor : unSeleColor;
		}
		if (null != selectedGo)
		{
			selectedGo.SetActive(curState);
		}		
	}
	
	public string GetTabText()
	{
		// Returns null when no label is assigned.
		if (null == selectedLabel) return null;
		
		return selectedLabel.text;
	}
}
