using System.Threading;

/// <summary>
/// Hands out numbers unique for the run (ids of pending async loads), from any thread.
/// </summary>
public class NumberToos
{
    private static NumberToos instance = null;
    private int lastNumber = 0;

    public static NumberToos GetInstance()
    {
        if (null == instance)
        {
            instance = new NumberToos();
        }
        return instance;
    }

    public int GetSoleNumber()
    {
        return Interlocked.Increment(ref lastNumber);
    }

    /// <summary>
    /// Numbers keep counting up after a shutdown, so an id from before a restart is never reused.
    /// </summary>
    public void Shutdown()
    {
    }
}
