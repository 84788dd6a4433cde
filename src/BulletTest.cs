/*
 * On destruction, spawns the effect prefab from the shared GameObject pool at the bullet's
 * position. If that prefab's name is not yet pooled, one instance is added first. When the spawned
 * copy has no enabled NcAutoDestruct, a timer later despawns it through OnAutoDestructCb, which
 * reads the eGo field that OnDestroy set.
 */
using ZensaRix.Util;
using UnityEngine;
using ZensaRix.Time;
using Welvavex.GameLib.General.GoPool;

public class BulletTest : MonoBehaviour {
	public GameObject effect;
	GameObject eGo;
    public float effectTime = 5f; 
	void OnDestroy()
	{
		if (null != effect)
		{
			bool tmp = GoPoolFactory.GetPool().IsInPool(effect.name);
			int timerId = -1;
			if (!tmp)
			{
				GameObject copy = Instantiate(effect) as GameObject;
				GoPoolFactory.GetPool().AddToPool(effect.name, copy, 1, true);
			}
			
			eGo = GoPoolFactory.GetPool().Spawn(effect.name)as GameObject;
			if (null != eGo)
			{
				Transform trans = eGo.transform;
				trans.position = transform.position;
				trans.rotation = Quaternion.identity;
				
				NcAutoDestruct tmpNAD = eGo.GetComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
				// effectTime is in seconds and the timer takes milliseconds, so 5 becomes 5000.
				if ((null == tmpNAD) || (!tmpNAD.enabled))
					TimerFactory.GetInstance().CreateAndStart((int)(effectTime * 1000), OnAutoDestructCb, out timerId, false, true, true);
			}
        }
	}


	private void OnAutoDestructCb()
	{
		if (null != eGo)
		{
			if (!GoPoolFactory.GetPool().Despawn(eGo))
				Debug.LogError("GetPool.Despawn  false:" + eGo.name);
			
		}
	}
}
