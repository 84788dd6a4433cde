/// <summary>
/// State of a counting-up number (IncreaseNumber): idle, waiting for its delay, counting.
/// </summary>
public enum EIncreaseState
{
    eNone = 0,
    eWaiting,
    eRunning,
}
