/*
 * Holds two Inspector colours and a delay defaulting to one second.
 */
using UnityEngine;
using Welvavex.Logic.Role;

public class TimeDelay : MonoBehaviour
{
    public Color defenseColor;
    public Color offenseColor;
    public float timeDelay=1.0f;

    void Start()
    {
    }
}
