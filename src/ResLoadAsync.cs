using System.Collections.Generic;
using ZensaRix.Res;
using ZensaRix.Res.Imple;
using System;
using System.Threading;
using System.Reflection;
using UnityEngine;
using ZensaRix.Event;

public class ResLoadAsync : MonoBehaviour
{
	/// <summary>
	/// Pending asset callbacks keyed by request id; each coroutine invokes its entry once and then
	/// removes it, and checks that the id is still present first, since this public dictionary can
	/// be changed from outside.
	/// </summary>
	public Dictionary<int, AssetLoadListener> loadFinCbs = new Dictionary<int, AssetLoadListener>();
	public Dictionary<int, SceneLoadListener> loadSceneFinCBs = new Dictionary<int, SceneLoadListener>();
	public void LoadAsync(string path, AssetLoadListener listener)
	{
		// Dictionary.Add throws if this id is already registered, which happens before any
		// coroutine starts.
		int id = NumberToos.GetInstance().GetSoleNumber();
		loadFinCbs.Add(id, listener);
		StartCoroutine(ExecLoadResAsy(id, path));
	}

	public void LoadSceneAsync(string path, SceneLoadListener listener)
	{
		int id = NumberToos.GetInstance().GetSoleNumber();
		loadSceneFinCBs.Add(id, listener);
		StartCoroutine(ExecLoadSceneAsy(id, path));
	}

	public void LoadSceneAddAsync(string path, SceneLoadListener listener)
	{
		int id = NumberToos.GetInstance().GetSoleNumber();
		loadSceneFinCBs.Add(id, listener);
		StartCoroutine(ExecLoadSceneAddAsy(id, path));
	}

	public void FindUntil(string name, float secLimit, AssetLoadListener listener)
	{
		int id = NumberToos.GetInstance().GetSoleNumber();
		loadFinCbs.Add(id, listener);
		StartCoroutine(ExecFindUntil(id, name, secLimit));
	}

	/// <summary>
	/// 异步加载数据表，xml文件通常是比较大的，自然传输时间会较长，为了确保不会导致鼠标假死，异步加载xml，然后在逻辑线程解析数据
	/// 同一时间请不要使用此功能异步加载太多的文件，否则可能会导致游戏里出现卡顿
	/// </summary>
	/// <param name="dbtName">dbt名称（不含.xml文件名后缀），若dbt255.xml则传入255及可</param>
	/// <param name="listener">回调方法</param>
	public void LoadDbt(string dbtName, AssetLoadListener listener)
	{
		int id = NumberToos.GetInstance().GetSoleNumber();
		loadFinCbs.Add(id, listener);
		StartCoroutine(ExecLoadDbt(id, dbtName));
	}

	/// <summary>
	/// A worker thread does the loading while this coroutine checks IsAlive once per frame, so the
	/// callback always runs on the main thread.
	/// </summary>
	private System.Collections.IEnumerator ExecLoadDbt(int id, string aDbtName)
	{
		// 开启子线程，然后执行数据表类中的静态方法
		Thread thrd = new Thread(ThreadLoadDbt);
		thrd.Start(aDbtName);
		do
		{	// 等待直到线程终止
			yield return null;
		} while (thrd.IsAlive);

		// 此时xml已被加载，准备数据即可
		if (loadFinCbs.ContainsKey(id))
		{
			// No object is wrapped here: the table data lives in the loaded type's static state,
			// and the callback fires even when the thread logged a failure.
			AssetRef asset = new AssetRefForNoneBundle(null, aDbtName);
			loadFinCbs[id].Invoke(aDbtName, asset);
			loadFinCbs.Remove(id);
		}

		yield break;
	}
	
	// 执行子线程，以加载数据表
	private void ThreadLoadDbt(System.Object data)
	{
		string path = (string)data;
		// A null or empty name ends the thread at once, so the waiting coroutine still completes
		// and calls back.
		if( string.IsNullOrEmpty(path) )
		{
			ZensaRix.Util.Logger.LogWarning("error! invalid param in ThreadLoadDbt()");
			return;
		}

		try
		{
			path = "ZensaRix.Db." + path;
			// If the type is not found, type is null and the next line throws; the catch below
			// logs it.
			Type type = Type.GetType(path);
			MethodInfo method = type.GetMethod("LoadAllData", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            method.Invoke(null, null);
		}
		catch(Exception ex)
		{
			ZensaRix.Util.Logger.LogWarning("error! run ThreadLoadDbt("+(string)data+") failed! Exception: "+ex.Message);
		}
	}

	private System.Collections.IEnumerator ExecFindUntil(int id, string name, float secLimit)
	{
		GameObject go = null;
		// A limit of zero or less means no time limit: secLimit is set to 1 and never decremented,
		// so the search runs until the object appears. With 0.5 seconds at 60 fps, it searches for
		// about 30 frames.
		bool needLimit = secLimit > float.Epsilon;
		if (!needLimit)
		{
			secLimit = 1.0f;
		}

		do
		{
			go = GameObject.Find(name);
			if (needLimit)
			{
				secLimit -= Time.deltaTime;
			}
			
			// The coroutine yields after every search, including a successful one, so the callback
			// comes one frame after the object is found.
			yield return null;
		} while (null == go && secLimit >= 0);

		if (loadFinCbs.ContainsKey(id))
		{
			// go is null when the time ran out without a match.
			AssetRef asset = new AssetRefForNoneBundle(go, name);
			loadFinCbs[id].Invoke(name, asset);
			loadFinCbs.Remove(id);
		}

		yield break;
	}

	private System.Collections.IEnumerator ExecLoadResAsy(int id, string path)
	{
		ResourceRequest resObj = Resources.LoadAsync(path);
		yield return resObj;
		if (loadFinCbs.ContainsKey(id))
		{
			// The finish event is dispatched before the listener is invoked; resObj.asset is null
			// if nothing loaded at that path.
			EventSystem.Instance().DispatchEvent("ResLoadAsyncFinish",path);//加载完成事件派发
			AssetRef asset = new AssetRefForNoneBundle(resObj.asset, path);
			loadFinCbs[id].Invoke(path, asset);
			loadFinCbs.Remove(id);
		}
		else
		{
			ZensaRix.Util.Logger.LogWarning("error! invalid ExecLoadResAsy(id= "+id+", path= "+path);
		}
		
		yield break;
	}

	private System.Collections.IEnumerator ExecLoadSceneAsy(int id, string path)
	{
		// This call replaces the loaded scenes; the listener gets null as its second argument.
		AsyncOperation obj = Application.LoadLevelAsync(path);
		yield return obj;

		if (loadSceneFinCBs.ContainsKey(id))
		{
			loadSceneFinCBs[id].Invoke(path, null);
			loadSceneFinCBs.Remove(id);
		}

		yield break;
	}
	
	private System.Collections.IEnumerator ExecLoadSceneAddAsy(int id, string path)
	{
		// The additive load keeps the scenes that are already loaded.
		AsyncOperation obj = Application.LoadLevelAdditiveAsync(path);
		yield return obj;

		if (loadSceneFinCBs.ContainsKey(id))
		{
			loadSceneFinCBs[id].Invoke(path, null);
			loadSceneFinCBs.Remove(id);
		}

		yield break;
	}
}
