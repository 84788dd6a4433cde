/// <summary>
/// Called by a TabSelectedMono when its tab is selected or unselected, with the tab's id.
/// </summary>
public delegate void OnSelect(bool selected, int id);
