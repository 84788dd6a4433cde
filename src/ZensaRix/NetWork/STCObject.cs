using SimpleJson;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Base class of every reply and push parser. Parse reads the reply's "code" into code first,
	/// then the fields, and returns code; the callers compare code with ErrorCode.OK.
	/// </summary>
	public abstract class STCObject {
		public ErrorCode code;

		public abstract ErrorCode Parse(JsonObject jo);
	}
}
