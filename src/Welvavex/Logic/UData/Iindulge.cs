/*
 * Indulge contract: records text, keeps a ratio, and converts values through ChangeWithIndulge.
 */
using ZensaRix.Util;

namespace Welvavex.Logic.UData{
public interface Iindulge
{
	void RecordText(string text);
    void SetIndulge( float ratio );
	float GetIndulgeRatio();
	bool IsIndulge();
	float ChangeWithIndulge(float src);

	void ShutDown();
}
}
