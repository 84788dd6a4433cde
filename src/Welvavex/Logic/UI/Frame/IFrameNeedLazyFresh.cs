namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// A frame that redraws later, when it is told to, instead of on every data change.
	/// </summary>
	public interface IFrameNeedLazyFresh
	{
		void LazyFresh(object obj);
	}
}
