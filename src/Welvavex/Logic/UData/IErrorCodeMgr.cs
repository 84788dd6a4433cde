/*
 * Error code manager contract: register a callback per code, process a code, and keep the
 * parameters of the last one.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData{
public interface IErrorCodeMgr
{
	void Register( ErrorCode errorCode, ErrorCodeCB cbfunc );

	ErrorCode Process( ErrorCode errorCode );

    ErrorCodeParam GetLastErrorCodeParam();

    void SetLastErrorCodeParam(ErrorCodeParam param);

    void ShutDown();
}
}
