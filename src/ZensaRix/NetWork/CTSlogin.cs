/*
 * Builds the login body from the user ID, token, OS string, platform string and a nested device
 * object.
 */
namespace ZensaRix.NetWork
{
    public class CTSlogin : CTSObject
    {
        private string userid;	// 帐号
        private string token;	// 玩家平台的token
        private string os;	// 设备型号 iOS/Android
        private string platform;
        /// <summary>
        /// The field starts as a new deviceInfo. Its toJsonObject is called without a null check,
        /// so Device must not be set to null.
        /// </summary>
        private deviceInfo device = new deviceInfo();

        public CTSlogin() : base("connector.loginHandler.login")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            // Strings are added without the empty check that CTSloginAccount uses, so an unset
            // value still produces its key. The device entry is written as a nested object.
            body.Add("userid", this.userid);

            body.Add("token", this.token);
            body.Add("os", this.os);
            body.Add("device", this.device.toJsonObject());

            body.Add("platform", this.platform);

            return body;
        }


		// 帐号
		public string Userid {
			set{ this.userid = value; }
			get{ return this.userid; }
		}

		// 玩家平台的token
		public string Token {
			set{ this.token = value; }
			get{ return this.token; }
		}

		// 设备型号 iOS/Android
		public string Os {
			set{ this.os = value; }
			get{ return this.os; }
		}

		public deviceInfo Device {
			set{ this.device = value; }
			get{ return this.device; }
		}

		public string Platform {
			set{ this.platform = value; }
			get{ return this.platform; }
		}

    }
}
