/*
 * Lazily creates and holds one combo counter on the battle UI. The private constructor loads the
 * prefab asset, and GetInstance instantiates it under locPath in the stage battle frame whenever
 * no counter object exists and the frame root is available, caching its ComboNum. Combo forwards
 * to that component. Release destroys the object and frees the asset, so the next GetInstance
 * loads it again.
 */
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;

namespace Welvavex.EffectNumber
{
    public class ComboNumMgr
    {
        private static ComboNumMgr instance;
        private static string locPath = "TopRight/Layer1/Hithit";
        private static string path = "UI/Prefab/ComboNum.prefab";
        private static GameObject _go;
        private static ComboNum comboNum;
        private static AssetRef obj;

        public void Combo(int _maxC, bool isNew,int _beginC = 1)
        {
            if (null != comboNum)
            {
                comboNum.Combo(_maxC, isNew, _beginC);
            }
            else
            {
                Logger.Assert(false, "ComboNum is null ! maybe the Frame BattleMainFrame is destroyed!!");
            }
        }

        public void Release()
        {
            GameObject.Destroy(_go);
            comboNum = null;
            instance = null;
            if (obj != null)
            {
                obj.Release();
                obj = null;
            }
        }


        private ComboNumMgr()
        {
            obj = IResFact.Inst().LoadAssetImmediately(path, true);
        }

	    public static ComboNumMgr GetInstance()
	    {
	        if (instance == null)
	        {
	            instance = new ComboNumMgr();
	        }


            // Checked on every call, not only at first creation, so a counter destroyed with its
            // frame is rebuilt once the frame exists again; Unity's overloaded null test treats
            // destroyed objects as null.
            if (null == _go)
            {
                GameObject tempgo = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageBattleFrame).GetRoot();
                if (null != tempgo)
                {
                    Transform fatherTran = tempgo.transform.FindChild(locPath);
                    _go = GameObject.Instantiate(obj.Asset) as GameObject;
                    _go.transform.parent = fatherTran;
                    _go.transform.localScale = Vector3.one;
                    _go.transform.localPosition = Vector3.zero;
                    comboNum = _go.GetComponent<ComboNum>();
                }
            }

            return instance;
	    }
    }

}
