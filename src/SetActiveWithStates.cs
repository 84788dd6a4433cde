using UnityEngine;
using Welvavex.Logic.UI.Frame;

/// <summary>
/// Shows the parts of a card that belong to one state: states[i] is active only while the card
/// is in state i (ECardActiveState).
/// </summary>
public class SetActiveWithStates : MonoBehaviour
{
    public GameObject[] states;

    public void SetStates(ECardActiveState state)
    {
        if (null == states)
        {
            return;
        }
        for (int i = 0; i < states.Length; ++i)
        {
            if (null != states[i])
            {
                states[i].SetActive(i == (int)state);
            }
        }
    }
}
