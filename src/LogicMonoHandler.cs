/*
 * Gives other code a static handle to the LogicMonoHandler on the MainCamera object, which is
 * looked up by name on the first request, and routes camera requests to that object's
 * OperableCamera components. EnableComponent switches operation on a component found by type name,
 * and MoveCamera works through the one named PanCamera. A missing component only logs a warning.
 */
using UnityEngine;
using Welvavex.Logic.Frame;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.NewbieGuide;
using ZensaRix.NetWork;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UI;
using Welvavex.Logic.Util;
using SimpleJson;

public class LogicMonoHandler : MonoBehaviour
{
    static LogicMonoHandler instance = null;
    public static LogicMonoHandler GetInstance()
    {
        if (null == instance)
        {
            GameObject main = GameObject.Find("MainCamera");
            // The component is read only when the assert call returns true. Otherwise instance
            // stays null, so the next call searches again and callers must handle a null result.
            if (Logger.Assert(null != main, "error! Can not find MainCamera!"))
            {
                instance = main.GetComponent<LogicMonoHandler>();
            }
        }
        return instance;
    }

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        GetInstance();
    }

    public void EnableComponent(string compName, bool flag)
    {
        OperableCamera cameraWork = GetComponent(compName) as OperableCamera;
        if (null != cameraWork)
        {
            cameraWork.EnableOperation(flag);
        }
        else
        {
            Logger.LogWarning(compName + "is not available!");
        }
    }

    public void MoveCamera(Transform moveTargetTran,bool isScaleFieldOfView = false)
    {
        OperableCamera cameraWork = GetComponent("PanCamera") as OperableCamera;
        if (null != cameraWork)
        {
            cameraWork.RotAndPanCamrea(moveTargetTran);
            cameraWork.SetFieldofViewScale(isScaleFieldOfView);
        }
        else
        {
            Logger.LogWarning("CameraMove Failed ! ! ");
        }
    }

}
