// Stand-in for UniPasteBoard (clipboard plug-in for Unity): the clipboard is a string kept in memory.
public static class UniPasteBoard
{
    static string s_text = "";

    public static void SetClipBoardString(string text) { s_text = text ?? ""; }
    public static string GetClipBoardString() { return s_text; }
}
