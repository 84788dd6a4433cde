/*
 * Turns a server ErrorCode into display text for the client in one stateless static call. A switch
 * first picks a logic-side code, with eMaxCount serving as the marker for "no mapping". Mapped
 * codes are passed on to Formula_cs.GetErrorStringByErrorCode. Unmapped codes fall back to the
 * enum member's name, except EQPT_PACKAGE_FULL, which yields null.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    public class ErrorCodeUtil
    {
        /// <summary>
        /// The result can be null, so a caller that shows it must check for null before using it.
        /// </summary>
        public static string GetErrorString(ErrorCode code)
        {
            // Starting at eMaxCount means any code the switch does not match keeps the marker and
            // takes the fallback path below. So does a case that matches but assigns nothing.
            var err = ELogicErrorCode.eMaxCount;
            switch (code)
            {
                case ErrorCode.ACCOUNT_LOGIN_ACCOUNT_NOT_EXISTED:
                    err = ELogicErrorCode.eThereNotPlayerName;
                    break;
                case ErrorCode.ACCOUNT_LOGIN_ACCOUNT_UNMATCH:
                    err = ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild;
                    break;
                case ErrorCode.ACCOUNT_REGISTER_ACCOUNT_EXIST:
                    err = ELogicErrorCode.ePlayerNameRepeat;
                    break;
                case ErrorCode.ACCOUNT_LOGIN_MULTI_LOGIN:
                    err = ELogicErrorCode.eThereNotPlayerName;
                    break;
                case ErrorCode.VERSION_NEED_UPDATE:
                    err = ELogicErrorCode.eGameVersionNeedUpdate;
                    break;
                case ErrorCode.MAP_PVP_TIME_OUT:
                    err = ELogicErrorCode.ePvpTimeOut;
                    break;
                // Several server codes share one logic code, so distinct failures show the same
                // text. For example, the account-validator failure, the password-validator failure
                // and ACCOUNT_LOGIN_ACCOUNT_UNMATCH all land on
                // ePlayerNameOrPlayerPasswordInvaild.
                case ErrorCode.ACCOUNT_REGISTER_ACCOUNT_VALIDATOR_FAILED:
                    err = ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild;
                    break;
                case ErrorCode.ACCOUNT_REGISTER_PASSWORD_VALIDATOR_FAILED:
                    err = ELogicErrorCode.ePlayerNameOrPlayerPasswordInvaild;
                    break;
                // Nothing is assigned here, so err stays at eMaxCount. This code therefore takes
                // the unmapped path and returns the string "CARD_GROW_STAR_LIMIT_REACH".
                case ErrorCode.CARD_GROW_STAR_LIMIT_REACH:
                    break;
                case ErrorCode.EQPT_UPGRADE_LEVEL_LIMITED:
                    err = ELogicErrorCode.eEquipmentUpLeve;
                    break;
                case ErrorCode.SERVER_PLAYER_NAME_EXISTED:
                    err = ELogicErrorCode.eNameExisting;
                    break;
                case ErrorCode.ACCOUNT_LOGIN_PLATFORM_UNMATCH:
                    err = ELogicErrorCode.eUnableLog;
                    break;
                case ErrorCode.ARENA_RANK_LEVEL_LIMITED:
                    err = ELogicErrorCode.eLevelLimited;
                    break;
                case ErrorCode.ARENA_RANK_ATTACK_COOLING:
                    err = ELogicErrorCode.eAttackCooling;
                    break;
                case ErrorCode.ARENA_RANK_RANK_BEYOND:
                    err = ELogicErrorCode.eRankBeyond;
                    break;
                case ErrorCode.ARENA_RANK_DEFENDER_IN_PROTECTED:
                    err = ELogicErrorCode.eDefenderInProtectedAndDouble;
                    break;
                case ErrorCode.ARENA_RANK_FIGHT_TIMES_USE_UP:
                    err = ELogicErrorCode.eFichtTimesuseUp;
                    break;
                case ErrorCode.ARENA_RANK_NIL_TARGET:
                    err = ELogicErrorCode.eRankNilTarget;
                    break;
                case ErrorCode.ARENA_RANK_FIGHT_DOUBLE:
                    err = ELogicErrorCode.eDefenderInProtectedAndDouble;
                    break;
                case ErrorCode.ARENA_RANK_TARGET_UNMATCH:
                    err = ELogicErrorCode.eRankNilTarget;
                    break;
                case ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND:
                    err = ELogicErrorCode.eNotEnoughGem;
                    break;
                case ErrorCode.MAP_PVE_OVER_TIMES:
                    err = ELogicErrorCode.ePveOverTimes;
                    break;
                case ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD:
                    err = ELogicErrorCode.eNotEnoughGold;
                    break;
                case ErrorCode.HOME_SIGN_MONTHLY_SIGNED:
                    err = ELogicErrorCode.eHomeSignMonthlySigned;
                    break;
                // The generic FAILED code maps to eUnknowError, so it gets looked-up text instead
                // of its bare enum name.
                case ErrorCode.FAILED:
                    err = ELogicErrorCode.eUnknowError;
                    break;
                case ErrorCode.ARENA_RANK_ATTACKER_IN_PROTECTED:
                    err = ELogicErrorCode.eRankAttackInProtected;
                    break;
                case ErrorCode.MAP_PVP_BUY_TIMES_UP:
                    err = ELogicErrorCode.eMAP_PVP_BUY_TIMES_UP;
                    break;
                case ErrorCode.MAP_PVP_UNDER_ATTACK:
                    err = ELogicErrorCode.eDefenderInProtectedAndDouble;
                    break;
                case ErrorCode.ACCOUNT_LOGIN_REQUIRED:
                    err = ELogicErrorCode.eRankNilTarget;
                    break;
            }

            // This test must follow the switch. Without it, eMaxCount would be sent to the lookup
            // for every code that has no mapping.
            if (err == ELogicErrorCode.eMaxCount)
            {
                // Among unmapped codes, only EQPT_PACKAGE_FULL returns null. Any other, including
                // a numeric value with no named member, returns ToString(), which gives the member
                // name or, for an undefined value, the number as text.
                if (code != ErrorCode.EQPT_PACKAGE_FULL)
                    return code.ToString();
                else
                    return null;
            }
            else
                return Formula_cs.GetErrorStringByErrorCode(err);
        }
    }
}
