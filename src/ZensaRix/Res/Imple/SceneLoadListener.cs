/*
 * Validates listener methods whose two parameters are exactly a string and then an AsyncOperation.
 * Any other shape logs a warning and is rejected before the base check is reached.
 */
using System.Reflection;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    public class SceneLoadListener : LoadListener
    {
        public SceneLoadListener(object target, string methodName)
            : base(target, methodName)
        {
        }

        public SceneLoadListener(object target, MethodInfo method)
            : base(target, method)
        {
        }

        /// <summary>
        /// Runs the count, first-type and second-type checks in that order. Types must match
        /// exactly, so a parameter declared as object fails. The base check runs only when all
        /// three pass.
        /// </summary>
        protected override bool CheckParam(MethodInfo info)
        {
            var parameters = info.GetParameters();
            if (parameters == null || parameters.Length != 2)
            {
                LogParamError();
                return false;
            }

            if (parameters[0].ParameterType != typeof(string))
            {
                LogParamError();
                return false;
            }

            if (parameters[1].ParameterType != typeof(AsyncOperation))
            {
                LogParamError();
                return false;
            }

            return base.CheckParam(info);
        }

        private void LogParamError()
        {
            Logger.LogWarning("method parameter error!\nwe need 1 parameter: string");
        }
    }
}
