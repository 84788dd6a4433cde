/*
 * On each enable, finds the CH_S1_3D_mapuse child, rewinds the named clip to time 0 and calls Play
 * on its Animation, sets its OnDeadMono back to index 0, and calls ReSet on every AnimEventItem it
 * carries.
 */
using UnityEngine;

public class PlayAnimForDregon : MonoBehaviour {

	void OnEnable () {
		Animation mapAnim = transform.Find("CH_S1_3D_mapuse").GetComponent<Animation>();

		mapAnim["map13_use_animation_for_dregon"].time = 0;
		mapAnim.Play();

		OnDeadMono onDeadMono = transform.Find("CH_S1_3D_mapuse").GetComponent<OnDeadMono>();
		onDeadMono.curIndex = 0;

		AnimEventItem[] aeiArray = transform.Find("CH_S1_3D_mapuse").GetComponents<AnimEventItem>();
		foreach(AnimEventItem aei in aeiArray){
			aei.ReSet();	
		}	
	}
}
