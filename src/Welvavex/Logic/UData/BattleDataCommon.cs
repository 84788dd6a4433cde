/*
 * Stores the player's chosen play model and decides, by stage type, whether that choice applies.
 * RecordPlayModel saves a model only for the seven PVE, PVP level, activity, Dott and world boss
 * types. GetPlayModelByStageType returns the saved model for those same types and forces eAuto1
 * for arena and rob stages. The two switches list the same types, so a new stage type must be
 * added to both or it falls into the warning branch.
 */
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.UData
{
    public class BattleDataCommon
    {
        /// <summary>
        /// Stays eManual until RecordPlayModel or the setter changes it.
        /// </summary>
        EPlayerPlayModel mPlayModel = EPlayerPlayModel.eManual;
        
        public EPlayerPlayModel PlayModel
        {
            get { return mPlayModel; }
            set { mPlayModel = value; }
        }

        /// <summary>
        /// Returns true only when the model was stored. Arena and rob stages leave the stored model
        /// untouched and return false without a warning. Unknown types also return false, but they
        /// log a warning.
        /// </summary>
        public bool RecordPlayModel(ELevelType stageType, EPlayerPlayModel model)
        {
            bool isSucceed = false;
            
            switch (stageType)
            {
                case ELevelType.ePveLevel:
                case ELevelType.ePveMBoss:
                case ELevelType.ePveLBoss:
                case ELevelType.ePvpLevel:
                case ELevelType.ePveActivity:
                case ELevelType.eDott:
                case ELevelType.eWorldBoss:
                    {
                        PlayModel = model;
                        isSucceed = true;
                    }
                    break;
                // A requested model is ignored here because GetPlayModelByStageType gives eAuto1
                // for these types whatever is stored.
                case ELevelType.ePvpArena:
                case ELevelType.eRob:
                    {}
                    break;
                default:
                    {
                        ZensaRix.Util.Logger.LogWarning(" wrong stageType! ");
                    }
                    break;
            }

            return isSucceed;
        }

        public EPlayerPlayModel GetPlayModelByStageType(ELevelType stageType)
        {
            // Fallback used for unknown stage types, which also log a warning.
            EPlayerPlayModel playModel = EPlayerPlayModel.eAuto1;
            
            switch (stageType)
            {
                case ELevelType.ePveLevel:
                case ELevelType.ePveMBoss:
                case ELevelType.ePveLBoss:
                case ELevelType.ePvpLevel:
                case ELevelType.ePveActivity:
                case ELevelType.eDott:
                case ELevelType.eWorldBoss:
                    {
                        playModel = mPlayModel;
                    }
                    break;
                case ELevelType.ePvpArena:
                case ELevelType.eRob:
                    {
                        playModel = EPlayerPlayModel.eAuto1;
                    }
                    break;
                default:
                    {
                        ZensaRix.Util.Logger.LogWarning(" wrong stageType! user default value: Auto1! ");
                    }
                    break;
            }

            return playModel;
        }
    }
}
