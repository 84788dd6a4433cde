/*
 * Click handler that switches on the clicked GameObject's name; the switch has no cases, so a
 * click has no effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayModeBtns : MonoBehaviour 
{
    private static Dictionary<string, int> aqr = null;


    void OnClick( )
    {
        switch (gameObject.name)
        {
        } 
    }

}
