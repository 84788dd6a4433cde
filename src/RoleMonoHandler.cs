/*
 * A Unity component that lets other code run callbacks on its per-frame Update and editor
 * OnDrawGizmos by subscribing delegates through Attach/Detach pairs. Each hook invokes its
 * subscribers only when at least one is attached. Public fields hold role stats and debug state.
 * OnDespawned clears all subscriber lists.
 */
using UnityEngine;


public class RoleMonoHandler : MonoBehaviour {
    
	public int DebugID = 18;
	public string tempStr = string.Empty; 
    public bool ActionFlag;
	public string ActionStr = "None";	
	public string ActionChainStr = "None";	
	public string debugFlagState = string.Empty;

	/// <summary>
	/// Because this is static, one value is shared by every RoleMonoHandler, unlike the
	/// per-instance DebugID.
	/// </summary>
	public static int MatchDebugID = 16;

    public delegate void FixedUpdateFunc();
    public delegate void UpdateFunc();	

	public delegate void OnGUIUpdate();
	public delegate void OnDrawGizmosFunc();

    private event UpdateFunc hUpdate;
	private event OnDrawGizmosFunc gizmosFunc;
	private event OnGUIUpdate onGUIUpdate;

	public float phAtk;
	public float phDef;	
	public float mgAtk;
	public float mgDef;
	public float hp;
	public float moveSpeed;
	public int debugMemNumber;
	
	private void Start() {
	}

	// Update is called once per frame
	private void Update () {
	    // The null check skips the call when nothing is attached, since invoking a null event
	    // would throw.
	    if (hUpdate != null) {
	        hUpdate();
        }
	}
    
    private void OnDrawGizmos()
    {
        if (gizmosFunc != null)
        {
            gizmosFunc();
        }
    }

	public void AttachOnGUI(OnGUIUpdate aOnGUIUpdate)
	{
		onGUIUpdate += aOnGUIUpdate;
	}

	public void DetachOnGUI(OnGUIUpdate aOnGUIUpdate)
	{
		onGUIUpdate -= aOnGUIUpdate;
	}

    public void AttachUpdate(UpdateFunc updatefunc)
    {
        // Attaching the same delegate twice makes it run twice per frame, and each Detach removes
        // one copy.
        hUpdate += updatefunc;
    }

    public void DetachUpdate(UpdateFunc updatefunc)
    {
        hUpdate -= updatefunc;        
    }

    public void AttachOnDrawGizmos(OnDrawGizmosFunc aGizmosFunc)
    {
        gizmosFunc += aGizmosFunc;
    }

    public void DetachOnDrawGizmos(OnDrawGizmosFunc aGizmosFunc)
    {
        gizmosFunc -= aGizmosFunc;
    }

    private void OnDespawned()
    {
        // Every subscriber is dropped here, so handlers attached earlier no longer run on later
        // Update or OnDrawGizmos calls.
        onGUIUpdate = null;
        hUpdate = null;
        gizmosFunc = null;
    }

}
