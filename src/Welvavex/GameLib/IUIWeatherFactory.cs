/*
 * Keeps at most one weather effect object alive. The factory lazily creates one shared UIWeather.
 * Each load first releases the previous object and asset, then loads a prefab through IResFact and
 * instantiates it. DisplayWeather only shows or hides the current object, and does nothing when
 * there is none. Release destroys the object, releases the asset reference and nulls both, so a
 * second Release finds nothing to do.
 */
using UnityEngine;
using ZensaRix.Res;

namespace Welvavex.GameLib
{
    /// <summary>
    /// The battle's weather effect: one object made from a weather prefab (the stage's
    /// s_weather); loading another replaces it, an empty name or eFine clears it.
    /// </summary>
    public class IUIWeatherFactory
    {
        private static IUIWeather instance = null;

        public static IUIWeather getInstance()
        {
            if (null == instance)
            {
                instance = new UIWeather();
            }
            return instance;
        }
    }

    public class UIWeather : IUIWeather
    {
        public const string WeatherPath = "Effect/Weather/";
        private GameObject weatherGo = null;
        private AssetRef weatherAsset = null;

        public void LoadWeather(EUIWeatherType eType)
        {
            if (EUIWeatherType.eFine == eType)
            {
                Release();
                return;
            }
            // The enum name minus its first character becomes the file name: a member spelt eXxx
            // loads Effect/Weather/Xxx.prefab.
            LoadWeather(WeatherPath + eType.ToString().Substring(1) + ".prefab");
        }

        public void LoadWeather(string weatherPrefabStr)
        {
            // Release runs first, so an empty or failed load still leaves no weather showing.
            Release();
            if (string.IsNullOrEmpty(weatherPrefabStr))
            {
                return;
            }
            weatherAsset = IResFact.Inst().LoadAssetImmediately(weatherPrefabStr, true);
            // If the asset reference came back but holds no object, weatherAsset is kept and is
            // freed by the next Release.
            if (null == weatherAsset || null == weatherAsset.Asset)
            {
                return;
            }
            weatherGo = Object.Instantiate(weatherAsset.Asset) as GameObject;
        }

        public void DisplayWeather(bool display)
        {
            if (null != weatherGo)
            {
                weatherGo.SetActive(display);
            }
        }

        public void Release()
        {
            if (null != weatherGo)
            {
                Object.Destroy(weatherGo);
                weatherGo = null;
            }
            if (null != weatherAsset)
            {
                weatherAsset.Release();
                weatherAsset = null;
            }
        }
    }
}
