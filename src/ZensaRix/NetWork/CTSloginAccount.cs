/*
 * Builds the account-login body. It always writes os, device and platform, then the optional
 * string credentials and two integer IDs. The field comments link the meaning of several fields to
 * whether channelID is above zero, but this code never branches on channelID. It only decides
 * whether each string key is written.
 */
namespace ZensaRix.NetWork
{
    public class CTSloginAccount : CTSObject
    {
        private string os;	// 设备型号 iOS/Android
        private string platform;
        private string account;	//帐号;当channelID大于0时为渠道用户名
        private string password;	//密码;当channelID大于0时为渠道用密码:serverip;serverport;工号;
        private string token;	//服务端验证channelID==0时为平台token; chanelID大于0时为渠道用户SessionID
        private int channelID;	//渠道ID
        private int userid;	//平台id或者玩家的userid;当channelID大于0时玩家的userid
        private string sessionID;	//当channelID大于0时渠道returncode
        private deviceInfo device = new deviceInfo();

        public CTSloginAccount() : base("connector.loginHandler.loginAccount")
        {
        }

        public override SimpleJson.JsonObject DeserializeObject()
        {
            SimpleJson.JsonObject body = new SimpleJson.JsonObject();
            body.Add("os", this.os);
            // Device must not be null, because toJsonObject is called on it directly.
            body.Add("device", this.device.toJsonObject());

            body.Add("platform", this.platform);

            // Each optional string key is added only when its value is neither null nor empty. For
            // example, Account = "" with Token = "abc" produces a token key but no account key.
            if(!string.IsNullOrEmpty(this.account))
            {
                body.Add("account", this.account);
            }

            if(!string.IsNullOrEmpty(this.password))
            {
                body.Add("password", this.password);
            }

            if(!string.IsNullOrEmpty(this.token))
            {
                body.Add("token", this.token);
            }

            // The integers have no skip check, so channelID and userid are always present and are
            // sent as 0 when unset.
            body.Add("channelID", this.channelID);
            body.Add("userid", this.userid);

            // sessionID follows the same rule as the other optional strings and is left out when
            // it is null or empty.
            if(!string.IsNullOrEmpty(this.sessionID))
            {
                body.Add("sessionID", this.sessionID);
            }

            return body;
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

		//帐号;当channelID大于0时为渠道用户名
		public string Account {
			set{ this.account = value; }
			get{ return this.account; }
		}

		//密码;当channelID大于0时为渠道用密码:serverip;serverport;工号;
		public string Password {
			set{ this.password = value; }
			get{ return this.password; }
		}

		//服务端验证channelID==0时为平台token; chanelID大于0时为渠道用户SessionID
		public string Token {
			set{ this.token = value; }
			get{ return this.token; }
		}

		//渠道ID
		public int ChannelID {
			set{ this.channelID = value; }
			get{ return this.channelID; }
		}

		//平台id或者玩家的userid;当channelID大于0时玩家的userid
		public int Userid {
			set{ this.userid = value; }
			get{ return this.userid; }
		}

		//当channelID大于0时渠道returncode
		public string SessionID {
			set{ this.sessionID = value; }
			get{ return this.sessionID; }
		}

    }
}
