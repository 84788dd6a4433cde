/*
 * Accepts a target method only when it takes (string, AssetRef), and otherwise hands the rest of
 * the check to LoadListener. AssetBundleMgr.Update calls such listeners with the requested name
 * and the asset, which is null on failure.
 */
using System.Reflection;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// Listener for a loaded asset: the target's method is called with (string name, AssetRef asset).
    /// </summary>
    public class AssetLoadListener : LoadListener
    {
        public AssetLoadListener(object target, string methodName)
            : base(target, methodName)
        {
        }

        public AssetLoadListener(object target, MethodInfo method)
            : base(target, method)
        {
        }

        protected override bool CheckParam(MethodInfo info)
        {
            var parameters = info.GetParameters();
            // Types must match exactly. A parameter typed object or a subclass of AssetRef is
            // rejected, as is any third parameter, even an optional one.
            if (parameters == null || parameters.Length != 2
                || parameters[0].ParameterType != typeof(string)
                || parameters[1].ParameterType != typeof(AssetRef))
            {
                Logger.LogWarning("method parameter error!\nwe need 2 parameter: 1st is string, 2nd is AssetRef");
                return false;
            }

            return base.CheckParam(info);
        }
    }
}
