/*
 * Base for a game stage: it holds the stage id, its parameters, the main camera with its root
 * object, and one input listener. ChangeStageCB stores the stage-switch callback, and NextStage
 * calls it. Start registers the input listener and runs the parameter's start callback. Destroy
 * and Shutdown unregister the listener. InitCamera takes over the stage's own camera object by
 * renaming it to cameraName, and EnableCamera swaps that name as it shows or hides the object.
 */
using UnityEngine;
using ZensaRix.Util;
using System;

namespace Welvavex.Logic.Stage
{
    public abstract class StageBase
    {
        protected const string cameraName = "MainCamera";

        private event NextStageCB nscb;
        public StageParam stageParam = null;
		public GameObject mainCamRootGo = null;
		
		private Camera _mainCamera;
		public Camera mainCamera
		{
			get{ return _mainCamera;}
			set{_mainCamera = value;}
		}
		
        private int id;
        public int ID
        {
            get { return id; }
        }
		
		
		protected string selfCameraName;
        public StageBase(int i)
        {
            id = i;
        }

        public delegate void NextStageCB(EStageType type, StageParam p);
        public virtual void ChangeStageCB(NextStageCB cb)
        {
            nscb = cb;
        }

        public virtual bool IsNeedShowLoadUI() { return false; }

        public void NextStage(EStageType type)
        {
            // The callback gets a null StageParam on this path. ChangeStageCB must have been
            // called first, or nscb is null here.
            nscb(type, null);
        }

        public virtual StageParam CreateStageParam()
        {
            return null;
        }

        public virtual void OnPreload()
        {
        }

        public virtual void Start(StageParam param)
        {
            EnableUserInput(true);
            // This checks the stageParam field, not the param argument, so the field must already
            // be set for the start callback to run.
            if (stageParam != null && stageParam.stageStartCb != null)
            {
                stageParam.stageStartCb();
            }
        }

        public virtual void Destroy(Void_Void finCB)
        {
            EnableUserInput(false);
        }

        public virtual void Shutdown()
        {
            EnableUserInput(false);
        }

        public virtual void ReFresh(string msg = null)
        {
        }


		public virtual void InitCamera(GameObject sceneRoot)
		{	
			// The lookup is by name. If no object is named selfCameraName, the method returns and
			// leaves mainCamera and the camera components unchanged.
			GameObject aGo = GameObject.Find(selfCameraName);
	
			Logger.LogMsg("InitCamera!!");
			if( null != aGo)
			{
				aGo.name = cameraName;
				ReStartCameraComponent(aGo);	
			}
			else
			{
				return;
			}
			
			// The search includes aGo itself. A depth of -1 draws this camera before cameras with
			// higher depth.
			mainCamera = aGo.GetComponentInChildren(typeof( Camera )) as Camera;
			mainCamera.depth = -1;
			
			LogicMonoHandler aMono = aGo.GetComponent(typeof(LogicMonoHandler)) as LogicMonoHandler;
			aMono.enabled = true;
		}
		
		public virtual void EnableCamera(bool enable)
		{
			if( null != mainCamera)
			{
				Logger.LogMsg("CameraName >: " + mainCamera.transform.parent.gameObject.name);
				
				// When enabling, the root is activated and then renamed to cameraName. When
				// disabling, it gets its own name back before it is deactivated. This way only the
				// shown root carries cameraName.
				if( enable )
				{
					mainCamera.transform.parent.gameObject.SetActive(enable);
					mainCamera.transform.parent.gameObject.name = cameraName;			
				}
				else
				{
					mainCamera.transform.parent.gameObject.name = selfCameraName;
					mainCamera.transform.parent.gameObject.SetActive(enable);
				}
				
			}
		}

        public virtual void SetMainCamera(Camera camera)
        {
			
			Logger.LogMsg("========== SetMainCamera ");
            mainCamera = camera;
        }

        public virtual Camera GetMainCamera()
        {
			return mainCamera;
        }

        public virtual GameObject GetMainCameraRootGo()
        {
            // The parent is cached on the first call and kept even if mainCamera is later
            // replaced.
            if( null == mainCamRootGo)
				if( null != GetMainCamera() && GetMainCamera().transform.parent != null)
					mainCamRootGo = GetMainCamera().transform.parent.gameObject;

			return mainCamRootGo;
        }

        public void SetMonoHandler(LogicMonoHandler handler)
        {
        }

        protected void EnableComponent(string compName, bool flag)
        {
			if(null != GetMainCameraRootGo())
			{        
	            // The component is looked up by type name. The cast gives null when the component
	            // is absent or is not an OperableCamera, and then nothing happens.
	            OperableCamera aO = GetMainCameraRootGo().GetComponent(compName) as OperableCamera;
	            if (null != aO)
	            {
	                aO.EnableOperation(flag);
	            }
			}
        }


        private InputActionListener inputListener = null;
        public virtual void EnableUserInput(bool flag)
        {
            // The listener is created once and reused, so register and unregister always act on
            // the same instance.
            if (inputListener == null)
            {
                inputListener = new InputActionListener();
                inputListener.active = true;
                inputListener.callBack = InputCallBack;
                inputListener.prior = (int)EInputPriority.UINPUT_MIDDLE;
            }
            
            if (flag)
                InputMgr.GetInstance().ActionMgr.RegisterListener(inputListener);
            else
                InputMgr.GetInstance().ActionMgr.UnRegisterListener(inputListener);
        }

        protected virtual void ReStartCameraComponent(GameObject aGo)
        {
	        PanCamera aPC = aGo.GetComponent(typeof(PanCamera)) as PanCamera;
            // aGo must carry a PanCamera component.
            aPC.ReStart(true);
        }

        public virtual void OnApplicationPause(Boolean pause)
        {

        }

        public virtual void OnApplicationFocus(Boolean focue)
        {

        }

        protected virtual void InputCallBack(InputAction inAct)
        {

        }
    }
}
