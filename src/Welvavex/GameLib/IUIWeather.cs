/*
 * UI weather contract. A weather is loaded either by EUIWeatherType or by a prefab string, then
 * shown or hidden, and finally released.
 */
using UnityEngine;

namespace Welvavex.GameLib
{
    public enum EUIWeatherType
    {
        eFine = 0,
        eRain = 1,//小雨
        eHeavyRain = 2,//重雨
        eThunderStorm = 3,//雷雨
        eSnow = 4,//雪
        eWindy = 5,//风
    }

    public interface IUIWeather
    {
        void LoadWeather(EUIWeatherType eType);
        void LoadWeather(string weatherPrefabStr);
        void DisplayWeather(bool display);
        void Release();
    }
}
