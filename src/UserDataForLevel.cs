/*
 * Component exposing a stage list and a prefab as serialized fields.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.Data;

public class UserDataForLevel : MonoBehaviour
{
    public StageListData stageListData;

    public GameObject prefab;
}
