using Welvavex.Logic.UI.MonoHandler;

// Callbacks of the long-press handlers: BtnPressMonoHandler calls the first pair with its
// PressParaBase when a hold starts and when it ends, BtnPressMonoHandlerNew the second pair with
// its PressBase.
public delegate void EventDelegatePressDown(PressParaBase para);
public delegate void EventDelegatePressUp(PressParaBase para);
public delegate void EventDelegatePressDownNew(PressBase para);
public delegate void EventDelegatePressUpNew(PressBase para);
