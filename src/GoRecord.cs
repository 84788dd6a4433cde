/*
 * Component that stores one public GameObject reference.
 */
using UnityEngine;

public class GoRecord : MonoBehaviour {

	public GameObject goRecord;
}
