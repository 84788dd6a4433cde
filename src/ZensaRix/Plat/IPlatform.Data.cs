/*
 * Event payload types for the platform layer; each constructor passes 0 to EventDataBase.
 */
using UnityEngine;
using ZensaRix.Util;


namespace ZensaRix.Plat
{
    public class PaymentRequest
    {
        public PaymentRequest()
        {

        }
    }
    public class PayRespData_None : ZensaRix.Event.EventDataBase
    {
        public PayRespData_None()
            : base(0)
        {

        }
    }

    // Login response from the platform serve.
    public class LoginResponseData : ZensaRix.Event.EventDataBase
    {
        public bool needRelogin = false;
        public LoginResponseData()
            : base(0)
        {

        }

        /// <summary>
        /// The base token accessors do nothing: GetToken returns an empty string and SetToken
        /// ignores its argument unless a subclass overrides them.
        /// </summary>
        public virtual string GetToken()
        {
            return string.Empty;
        }
        public virtual void SetToken(string aToken)
        {
        }

    }
}
