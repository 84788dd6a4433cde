namespace Welvavex.Logic.Audio
{
    /// <summary>
    /// The background music service (AudioMgr) as IAudioFactory hands it out.
    /// </summary>
    public interface IAudio
    {
        void Play(string name, float vol, bool loop = false);

        void Stop();
    }
}
