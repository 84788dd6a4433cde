/*
 * Turns on dragging of a UIDraggableCamera once the sibling Offset object holds more children than
 * ContentCount.
 */
using UnityEngine;

public class ViewCameraDragControl : MonoBehaviour {
	
	 bool canDrag = false ;

     public int ContentCount;
     //mode
     public DragMode dragMode = DragMode.vertical ;
     public enum DragMode
     {
         vertical = 0 ,
         horizontal ,
     }

	// Update is called once per frame
	void Update () {

        // Polls each frame until enabled. For example, ContentCount 4 with five children under
        // Offset sets the vertical y scale to 1 or the horizontal x scale to 0.8.
        if (!canDrag )
        {
            if (transform.parent.FindChild("Offset").childCount > ContentCount)
            {
              
                 canDrag = true;

                 if (dragMode == ViewCameraDragControl.DragMode.vertical)
                 {
                     GetComponent<UIDraggableCamera>().scale.y = 1f;
                 }
                 else
                 {
                     GetComponent<UIDraggableCamera>().scale.x = 0.8f ;
                 }
            }
        }
	}

    /// <summary>
    /// Only the x scale is zeroed, so a vertical y scale of 1 stays as it is.
    /// </summary>
    public void Reupdate()
    {
         canDrag = false;
        GetComponent<UIDraggableCamera>().scale.x = 0f;
	}
}
