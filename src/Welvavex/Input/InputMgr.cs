using System.Collections.Generic;
using UnityEngine;

namespace Welvavex
{
    /// <summary>
    /// Keeps the input listeners and hands each action to every active one, highest prior first.
    /// The list is copied before sending, so a callback may register or unregister listeners.
    /// </summary>
    public class InputActionMgr
    {
        private List<InputActionListener> listeners = new List<InputActionListener>();

        public void RegisterListener(InputActionListener listener)
        {
            if (listener == null || listeners.Contains(listener))
                return;
            // Placed after the listeners of the same or a higher prior.
            int i = listeners.FindIndex(x => x.prior < listener.prior);
            listeners.Insert(i < 0 ? listeners.Count : i, listener);
        }

        public void UnRegisterListener(InputActionListener listener)
        {
            listeners.Remove(listener);
        }

        public void Dispatch(InputAction act)
        {
            foreach (InputActionListener l in listeners.ToArray())
            {
                if (l.active && l.callBack != null && listeners.Contains(l))
                    l.callBack(act);
            }
        }

        public void Clear()
        {
            listeners.Clear();
        }
    }

    /// <summary>
    /// Turns the engine's mouse buttons, or else the first touch, into one-point actions each
    /// frame (LogicMgr.Update): press, drags while held and moved, then on release a drag exit
    /// after a fast drag, otherwise an up, followed by a click when there was no drag.
    /// SetInputSwitch(false) (the loading screen) stops the actions and drops a press in progress.
    /// MouseFocus is kept for the cameras, which pan only while the pointer is not over a UI page.
    /// </summary>
    public class InputMgr
    {
        /// <summary>Pixels the pointer must move from the press before it counts as a drag.</summary>
        private const float DRAG_THRESHOLD = 5f;
        /// <summary>Pixels per second above which a release ends the drag as a drag exit.</summary>
        private const float DRAG_EXIT_SPEED = 800f;

        private static InputMgr inst = null;

        public static InputMgr GetInstance()
        {
            if (inst == null)
            {
                inst = new InputMgr();
            }
            return inst;
        }

        public InputActionMgr ActionMgr = new InputActionMgr();
        public bool MouseFocus = true;

        private bool inputSwitch = true;
        private bool pressed = false;
        private bool dragging = false;
        private int button = 0;
        private Vector2 pressPos;
        private Vector2 lastPos;
        private Vector2 lastDelta;

        public void Start()
        {
            inputSwitch = true;
            pressed = false;
        }

        public void SetInputSwitch(bool on)
        {
            inputSwitch = on;
            if (!on)
                pressed = false;
        }

        public void Update()
        {
            if (!inputSwitch)
                return;

            if (Input.touchCount > 0)
            {
                Touch t = Input.GetTouch(0);
                switch (t.phase)
                {
                    case TouchPhase.Began: Press(MouseButtonID.LEFT, t.position); break;
                    case TouchPhase.Moved: Move(t.position); break;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled: Release(t.position); break;
                }
                return;
            }

            Vector2 mouse = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            for (int b = 0; b < 3; b++)
            {
                if (!pressed && Input.GetMouseButtonDown(b))
                    Press(MouseButtonID.FromButton(b), mouse);
            }
            if (pressed)
            {
                Move(mouse);
                for (int b = 0; b < 3; b++)
                {
                    if (MouseButtonID.FromButton(b) == button && Input.GetMouseButtonUp(b))
                        Release(mouse);
                }
            }
        }

        private void Press(int aButton, Vector2 pos)
        {
            pressed = true;
            dragging = false;
            button = aButton;
            pressPos = lastPos = pos;
            lastDelta = Vector2.zero;
            ActionMgr.Dispatch(new IA_OnePointPress(button, pos));
        }

        private void Move(Vector2 pos)
        {
            if (!pressed || pos == lastPos)
                return;
            if (!dragging && Vector2.Distance(pos, pressPos) < DRAG_THRESHOLD)
                return;
            dragging = true;
            lastDelta = pos - lastPos;
            lastPos = pos;
            ActionMgr.Dispatch(new IA_OnePointDrag(button, pos, lastDelta));
        }

        private void Release(Vector2 pos)
        {
            if (!pressed)
                return;
            Move(pos);
            pressed = false;
            float dt = Time.deltaTime > 0 ? Time.deltaTime : 1f;
            if (dragging && lastDelta.magnitude / dt > DRAG_EXIT_SPEED)
            {
                ActionMgr.Dispatch(new IA_OnePointDragExit(button, pos));
                return;
            }
            ActionMgr.Dispatch(new IA_OnePointUp(button, pos));
            if (!dragging)
                ActionMgr.Dispatch(new IA_OnePointClick(button, pos));
        }

        public void Shutdown()
        {
            ActionMgr.Clear();
            pressed = false;
        }
    }
}
