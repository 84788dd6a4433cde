/*
 * Component holding one feature name string for a new-feature hint element; it has no behavior of
 * its own.
 */
using UnityEngine;
using ZensaRix.Util;

public class NewFeatureMono : MonoBehaviour 
{
    public string feature_name = string.Empty; // 新功能提示GUI 对应的名子 -》 playerTcData.featureList;
}
