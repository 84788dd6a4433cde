namespace Welvavex.Logic.UI
{
    /// <summary>
    /// Prefab paths of the prompt and migration frames that load them by name.
    /// </summary>
    public class GUIFrameConstant
    {
        public const string MessageBoxUpPath = "UI/Prefab/Layer_Background/MessageBoxUp.prefab";
        public const string MessageBox_Star_PrefabPath = "UI/Prefab/Layer_Background/MessageBoxStar.prefab";
        public const string MessageBox_JP_PrefabPath = "UI/Prefab/Layer_Background/MessageBoxJP.prefab";
        public const string Login_Data1_Path = "UI/Prefab/Login/LoginData1.prefab";
    }
}
