using System.Collections.Generic;

/// <summary>
/// Gives the buffs to show on a legion flag: the value each buff kind adds now (Actor).
/// </summary>
public interface BuffDictionayData
{
    Dictionary<EBufferType, float> GetBuffDicData();
}
