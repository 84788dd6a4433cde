/*
 * Adds a card id and a root GameObject to the shared press fields.
 */
using UnityEngine;

namespace Welvavex.Logic.UI.MonoHandler
{
    public class PressParaCard : PressParaBase
    {
        public int item_id;
        public GameObject root;
    }
}
