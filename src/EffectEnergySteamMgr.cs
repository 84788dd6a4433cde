/*
 * Keeps a lazily built pool of 80 energy-stream effects and launches them in turn. GetInstance
 * creates the singleton, whose constructor loads the stream prefab. It then instantiates the
 * prefab 80 times and caches each copy's EffectEnergyStream. Start configures the next pooled
 * stream with a source, a target and timings, then starts it. Release destroys every pooled
 * object, drops the singleton and releases the prefab, so a later GetInstance rebuilds everything.
 */
using UnityEngine;
using ZensaRix.Res;

/// <summary>
/// Bundles the arguments of one stream launch so they can be passed to Start as a single object.
/// </summary>
public class EffectParas
{
    public Vector3 srcPos;
    public GameObject targetGo;
    public Vector2 clickScreenPos;
    public GameObject btnGo;
    public float duration;
    public float streamDuration;
    public EffectEnergySteamMgr.OnSteamSuicide onSteamSuicide;
    public EffectParas(Vector3 _srcPos, GameObject _targetGo, Vector2 _clickScreenPos,float _duration, float _streamDuration, EffectEnergySteamMgr.OnSteamSuicide _aOnSteamSuicide) 
    {
        srcPos = _srcPos;
        targetGo = _targetGo;
        clickScreenPos = _clickScreenPos;
        duration = _duration;
        streamDuration = _streamDuration;
        onSteamSuicide = _aOnSteamSuicide;

    }
}

public class EffectEnergySteamMgr
{
    private int curStreamsIndex = 0;
    private static EffectEnergySteamMgr instance;
    private static int len = 80;
    static GameObject[] _gos = null;
    static EffectEnergyStream[] energyStreams = null;
    private static AssetRef obj;
    private string path = "Effect/EnergyStream.prefab";
    private EffectEnergySteamMgr()
    {
        obj = IResFact.Inst().LoadAssetImmediately(path, true);
    }

    public void Start(EffectParas ep)
    {
        Start(ep.srcPos, ep.targetGo, ep.clickScreenPos, ep.duration, ep.streamDuration, ep.onSteamSuicide);
    }
	public void Start(Vector3 _srcPos, GameObject _targetGo, Vector2 _clickScreenPos,float duration, float streamDutation,EffectEnergySteamMgr.OnSteamSuicide aOnSteamSuicide)
    {
        energyStreams[curStreamsIndex].aroundSpeed = 10f;
        // The callbacks are set before SetTargetGo because, when the target is null, that call
        // ends the stream immediately and invokes aOnSteamSuicide.
        energyStreams[curStreamsIndex].onStreamReachedCb = new EffectEnergyStream.OnStreamReached(OnStreamReached);
        energyStreams[curStreamsIndex].onSteamReachedWithoutAttr = aOnSteamSuicide;
        energyStreams[curStreamsIndex].SetTargetGo(_srcPos, _targetGo, _clickScreenPos,duration,streamDutation);
        energyStreams[curStreamsIndex].StartMove();
        // The slot advances modulo len - 1, which is 79, so after slot 78 it wraps to 0. A slot is
        // reconfigured whether or not its previous stream has finished.
        curStreamsIndex = (curStreamsIndex + 1) % (len - 1);
    }
    public void OnStreamReached(Vector3 inPos)
    {
        
    }

    public void Release()
    {
        for (int i = 0; i < len; i++)
        {
            GameObject.Destroy(_gos[i]);
        }
        energyStreams = null;
        instance = null;
        if (null != obj)
        {
            obj.Release();
            obj = null;
        }
    }

    public delegate void OnSteamSuicide();
    public static EffectEnergySteamMgr GetInstance()
    {
        if (instance == null)
        {
            // The constructor must run first because it loads obj, whose asset the loop below
            // instantiates.
            instance = new EffectEnergySteamMgr();
            _gos = new GameObject[len];
            energyStreams = new EffectEnergyStream[len];
            for (int i = 0; i < len; i++)
            {
                _gos[i] = GameObject.Instantiate(obj.Asset) as GameObject;
                energyStreams[i] = _gos[i].GetComponent<EffectEnergyStream>();
            }
        }
        return instance;
    }
}
