/*
 * Holds inspector references to year, month and day objects and their sprites, with no logic.
 */
using UnityEngine;

public class BirthdayFrameResMonoHandler : MonoBehaviour {
    public GameObject Year;
    public GameObject Month;
    public GameObject Day;
    public UISprite s_y;
    public UISprite s_m;
    public UISprite s_d;
}
