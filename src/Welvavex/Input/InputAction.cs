using UnityEngine;

namespace Welvavex
{
    /// <summary>
    /// The one-point gestures that InputMgr makes out of the mouse or the first touch.
    /// </summary>
    public enum InputActionID
    {
        IA_ONEPOINT_PRESS,
        IA_ONEPOINT_DRAG,
        IA_ONEPOINT_DRAG_EXIT,
        IA_ONEPOINT_UP,
        IA_ONEPOINT_CLICK,
    }

    /// <summary>
    /// Listener priorities: a higher prior is called first. The operable cameras use 2.
    /// </summary>
    public enum EInputPriority
    {
        UINPUT_MIDDLE = 2,
    }

    /// <summary>
    /// Mouse button bits carried in InputAction.param1: a touch counts as the left button.
    /// </summary>
    public static class MouseButtonID
    {
        public const int LEFT = 1;
        public const int RIGHT = 2;
        public const int MIDDLE = 4;

        public static bool IsButton(int param, int button)
        {
            return (param & button) == button;
        }

        public static int FromButton(int button)
        {
            return 1 << button;
        }
    }

    /// <summary>
    /// One input action; param1 holds the MouseButtonID bits of the button that made it.
    /// </summary>
    public class InputAction
    {
        public InputActionID id;
        public int param1;

        public InputAction(InputActionID aId, int aParam1)
        {
            id = aId;
            param1 = aParam1;
        }
    }

    /// <summary>
    /// Base of the one-point actions: pos is the screen position.
    /// </summary>
    public class IA_OnePoint : InputAction
    {
        public Vector2 pos;

        public IA_OnePoint(InputActionID aId, int aParam1, Vector2 aPos) : base(aId, aParam1)
        {
            pos = aPos;
        }
    }

    public class IA_OnePointPress : IA_OnePoint
    {
        public IA_OnePointPress(int aParam1, Vector2 aPos) : base(InputActionID.IA_ONEPOINT_PRESS, aParam1, aPos) { }
    }

    /// <summary>
    /// deltaPos is the move since the previous drag (or the press).
    /// </summary>
    public class IA_OnePointDrag : IA_OnePoint
    {
        public Vector2 deltaPos;

        public IA_OnePointDrag(int aParam1, Vector2 aPos, Vector2 aDeltaPos) : base(InputActionID.IA_ONEPOINT_DRAG, aParam1, aPos)
        {
            deltaPos = aDeltaPos;
        }
    }

    /// <summary>
    /// Release at the end of a fast drag.
    /// </summary>
    public class IA_OnePointDragExit : IA_OnePoint
    {
        public IA_OnePointDragExit(int aParam1, Vector2 aPos) : base(InputActionID.IA_ONEPOINT_DRAG_EXIT, aParam1, aPos) { }
    }

    public class IA_OnePointUp : IA_OnePoint
    {
        public IA_OnePointUp(int aParam1, Vector2 aPos) : base(InputActionID.IA_ONEPOINT_UP, aParam1, aPos) { }
    }

    /// <summary>
    /// Press and release without a drag in between; sent after the IA_OnePointUp.
    /// </summary>
    public class IA_OnePointClick : IA_OnePoint
    {
        public IA_OnePointClick(int aParam1, Vector2 aPos) : base(InputActionID.IA_ONEPOINT_CLICK, aParam1, aPos) { }
    }

    /// <summary>
    /// A registration with InputActionMgr: callBack gets every action while active is set.
    /// </summary>
    public class InputActionListener
    {
        public delegate void InputActionCallBack(InputAction act);

        public bool active;
        public InputActionCallBack callBack;
        public int prior;
    }
}
