/*
 * Hides its own GameObject once the "Anchor/Panel" child has no children left, checking every
 * frame after Start has looked that child up.
 */
using UnityEngine;
using System.Collections;

public class PopRootMonoHandler : MonoBehaviour
{
    Transform tran;

    // Use this for initialization
    void Start()
    {
        tran = transform.FindChild("Anchor/Panel");
    }

    void Update()
    {
        // Start runs once, so if "Anchor/Panel" was not found then, the check stays off for this
        // object's whole life.
        if (null == tran)
            return;
        if (gameObject.activeSelf && 0 >= tran.childCount)
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator CheckChild()
    {
        Transform tran = transform.FindChild("Anchor/Panel");
        while (gameObject.activeSelf)
        {
            if (0 >= tran.childCount)
            {
                gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(2f);
        }
    }
}
