namespace Welvavex.Logic.UI.Frame
{
}
