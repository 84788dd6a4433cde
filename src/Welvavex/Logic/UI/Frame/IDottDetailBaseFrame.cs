using ZensaRix.NetWork;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// A tower (Dott) detail popup: DottFrame tells it which floor it shows and hands it that
	/// floor's stage info from the server.
	/// </summary>
	public interface IDottDetailBaseFrame
	{
		void SetdottStageId(int v);

		void SetSTCStageInfo(STCgetStageInfo stc);
	}
}
