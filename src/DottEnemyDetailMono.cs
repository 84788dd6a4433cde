/*
 * Shows a health row for each enemy. SetOneEnemyBlood turns on one row in enemys, fills its hero
 * and army sliders and records the highest row index used so far in showIndex. Fresh then puts
 * titleStr into the title and turns off the rows above that index, up to maxIndex. Callers fill
 * the rows first and call Fresh afterwards, because Fresh relies on showIndex.
 */
using UnityEngine;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Util;
/// <summary>
/// 敌人的详细信息界面（显示怪物当前的血量）
/// </summary>
public class DottEnemyDetailMono : MonoBehaviour {
	public GameObject[] enemys;
	public UILabel title;
	//敌人的描述信息
	[HideInInspector]
	public string titleStr;
	//当前的Index是几
	private int showIndex = 0;
    /// <summary>
    /// 英雄的血量进度条路径
    /// </summary>
    string heroBloodStr = "GuardTowerBloodSmall/blood_hero";
    /// <summary>
    /// 小兵的血量进度条路径
    /// </summary>
    string armyBloodStr = "GuardTowerBloodSmall/blood_army";
    //最多播放5个
    private int maxIndex = 5;
    /// <summary>
    /// 设置具体一个敌人的血量信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="heroBlood"></param>
    /// <param name="armyBlood"></param>
	public void SetOneEnemyBlood(int index,float heroBlood,float armyBlood){
		if(index >=enemys.Length){
			ZensaRix.Util.Logger.Assert(false," SetOneEnemyBlood out of rang index:"+index);
			return;
		}
		GameObject go = enemys[index];
		go.SetActive(true);
        // Both sliders are found by path under the row, so each row prefab needs children at
        // heroBloodStr and armyBloodStr that carry a UISlider.
        UISlider us = go.transform.FindChild(heroBloodStr).GetComponent(typeof(UISlider)) as UISlider;
		UICommonUtil.SetSliderValue(us , heroBlood);
		us = go.transform.FindChild(armyBloodStr).GetComponent(typeof(UISlider)) as UISlider;
		UICommonUtil.SetSliderValue(us , armyBlood);

		// showIndex only grows, so filling rows 3 and then 1 leaves it at 3, and Fresh keeps rows
		// 0 to 3.
		if(index > showIndex){
			showIndex = index;
		}
	}
    /// <summary>
    /// 刷新界面
    /// </summary>
	public void Fresh(){
		if(null != title){
			// Replace works on the label's current text, so only the first Fresh finds the
			// placeholder; later calls find no '#' left to replace.
			title.text =  title.text.Replace("#",titleStr);
		}
		showIndex =Mathf.Min(enemys.Length,showIndex);
		// The loop starts one past the last filled row. For example, with showIndex 2 and maxIndex
		// 5, rows 3 and 4 are turned off.
		for(int i = showIndex+1 ;i < maxIndex;i++){
			if(null != enemys[i]){
				enemys[i].SetActive(false);
			}
		}
	}
	void OnDestroy(){
		showIndex = 0;
		showIndex = 5;
	}
}
