
/*
 * Records a PVE stage, map and position, a show flag, and a difficulty that defaults to eNormal.
 */
namespace Welvavex.Logic.UData
{
    public class DropInfoData
	{
        public int pveStageId;
        public int pveMapId;
        public int pvePosId;
        public bool ishow;
        public EStageDifficulty diff = EStageDifficulty.eNormal;
    }
}
