/*
 * A scene component for a story object: it holds the role tree and two role lists, re-enables
 * every camera through the GUI frame manager once per frame, and turns string signals into events.
 * OnSignal parses a story index and sends a dialog event, and OnFateOut passes its text on
 * unchanged.
 */
using System.Collections.Generic;

using ZensaRix.Util;
using ZensaRix.UI;
using ZensaRix.Event;

using Welvavex.Logic.Util;
using Welvavex.Logic.Data;

using UnityEngine;


/// <summary>
/// s 标识故事
/// </summary>
public class StoryMonoHandler : MonoBehaviour
{
    public GameObject   roleTree;
    public string       SpawnPointName = string.Empty;
    public List<GameObject> roleGrpA = new List<GameObject>();
    public List<GameObject> roleGrpB = new List<GameObject>();
    
    void Start()
    {
    }
    
    void Update()
    {
        // This runs every frame, so a camera that is switched off elsewhere comes back on by the
        // next Update.
        GUIFrameMgrFactory.GetInstance().ForceEnableAllCameras();
    }

    private void OnSignal( string param )
    {
        int idx = 0;
        // A param that is not a number, such as "abc", only logs a warning and sends no event. A
        // param of "7" sends Event_StoryDialog(7).
        if ( !int.TryParse( param, out idx ) )
        {
            Logger.LogWarning("error! story idx invalid in " + gameObject.name);
            return;
        }
        
        IEventFactory.GetInstance().SendEvent(new Event_StoryDialog( idx ));
		
		// For index 100 the dialog event is sent first and Event_IntroTower second.
		if(idx == 100)
		{
			IEventFactory.GetInstance().SendEvent(new Event_IntroTower());
		}
    }
    
    private void OnFateOut( string param )
    {
        IEventFactory.GetInstance().SendEvent( new Event_FateOut( param ) );
    }
    
    private void OpenCam( Camera camComp )
    {
        if ( null == camComp )
        {
            return;
        }

        // Only an inactive object is activated; the component's own enabled flag is left as it is.
        if ( !camComp.gameObject.activeSelf )
        {
            camComp.gameObject.SetActive( true );
        }
    }
}
