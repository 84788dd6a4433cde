using System.Reflection;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    public class WWWLoadListener : LoadListener
    {
        public WWWLoadListener(object target, string methodName)
            : base(target, methodName)
        {
        }

        public WWWLoadListener(object target, MethodInfo method)
            : base(target, method)
        {
        }

        protected override bool CheckParam(MethodInfo info)
        {
            var parameters = info.GetParameters();

            if (parameters == null || parameters.Length != 2)
            {
                LogParamError();
                return false;
            }

            // Types are compared exactly, so a second parameter declared as object fails the
            // check.
            if (parameters[0].ParameterType != typeof(string) || parameters[1].ParameterType != typeof(WWW))
            {
                LogParamError();
                return false;
            }

            return base.CheckParam(info);
        }

        private void LogParamError()
        {
            Logger.LogWarning("method parameter error!\nwe need 2 parameter: 1st is string, 2nd is www");
        }
    }
}
