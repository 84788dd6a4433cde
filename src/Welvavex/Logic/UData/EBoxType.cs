/*
 * Box kinds numbered 1 to 3, after eNone at 0.
 */
namespace Welvavex.Logic.UData{
public enum EBoxType
{
	eNone = 0,
	eCopBox,
	eSilBox,
	eGoldBox,
}
}
