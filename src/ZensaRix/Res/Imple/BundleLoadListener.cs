/*
 * Restricts LoadListener to target methods with a single string parameter, the bundle's name. A
 * mismatch is logged, and CheckParam returns false without running the base check.
 */
using System.Reflection;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// Listener for a bundle that is ready: the target's method is called with (string bundleName).
    /// </summary>
    public class BundleLoadListener : LoadListener
    {
        public BundleLoadListener(object target, string methodName)
            : base(target, methodName)
        {
        }

        public BundleLoadListener(object target, MethodInfo method)
            : base(target, method)
        {
        }

        protected override bool CheckParam(MethodInfo info)
        {
            var parameters = info.GetParameters();
            // The match is exact, so a method taking object, or taking (string, int), fails here.
            if (parameters == null || parameters.Length != 1
                || parameters[0].ParameterType != typeof(string))
            {
                Logger.LogWarning("method parameter error!\nwe need 1 parameter: string");
                return false;
            }

            return base.CheckParam(info);
        }
    }
}
