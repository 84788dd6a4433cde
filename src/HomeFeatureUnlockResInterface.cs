/*
 * Unity component that holds scene references to five arrow objects; its Start and Update bodies
 * are empty.
 */
using UnityEngine;

public class HomeFeatureUnlockResInterface : MonoBehaviour {
    public GameObject go_map_arrow;
    public GameObject go_arena_arrow;
    public GameObject go_guild_arrow;
    public GameObject go_boss_arrow;
    public GameObject go_mine_arrow;

    void Start () {
    
    }
    
    void Update () {
    
    }
}
