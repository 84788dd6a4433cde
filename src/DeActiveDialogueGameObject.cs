/*
 * Deactivates the GameObject this component sits on when DeActiveGameOject is invoked.
 */
using UnityEngine;

public class DeActiveDialogueGameObject : MonoBehaviour {
    void DeActiveGameOject() {
        gameObject.SetActive(false);
    }
}
