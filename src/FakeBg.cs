/*
 * Captures one blurred frame of the main camera into a screen-sized texture, hides the main
 * camera, and blits that frame to the screen in OnPostRender until RemoveBg reactivates the
 * camera.
 */
using UnityEngine;

public class FakeBg : MonoBehaviour
{
    RenderTexture bgRT;
    bool render = false;

	void Awake()
    {
        bgRT = RenderTexture.GetTemporary(Screen.width, Screen.height);
        if(!bgRT.IsCreated()) {
            bgRT.Create();
        }
	}

    void OnDestroy()
    {
        if (bgRT != null)
        {
            // Temporary textures go back to Unity's pool instead of being destroyed.
            RenderTexture.ReleaseTemporary(bgRT);
            bgRT = null;
        }
    }

	public void CreateBg(){
        Camera mainCamera = Welvavex.Logic.Stage.StageMgr.Inst().GetMainCamera();
        gameObject.SetActive(true);

        BlurEffect blurEffect = null;
        // Reuses an existing BlurEffect and adds one with the cone-tap shader only on first use.
        if ((blurEffect = mainCamera.GetComponent<BlurEffect>()) == null)
        {
            blurEffect = mainCamera.gameObject.AddComponent<BlurEffect>();
            blurEffect.blurShader = Shader.Find("Hidden/BlurEffectConeTap");
        }
        blurEffect.enabled = true;
        // The old target is restored so only this one Render call writes into bgRT.
        var oldRT = mainCamera.targetTexture;
        mainCamera.targetTexture = bgRT;
        mainCamera.Render();
        mainCamera.targetTexture = oldRT;
        blurEffect.enabled = false;
        mainCamera.gameObject.SetActive(false);
        render = true;
    }

    public void RemoveBg()
    {
        gameObject.SetActive(false);
        Camera mainCamera = Welvavex.Logic.Stage.StageMgr.Inst().GetMainCamera();
        if(null != mainCamera)
        {
            mainCamera.gameObject.SetActive(true);
        }
        render = false;
    }

    void OnPostRender ()
    {
        // A null destination blits bgRT straight to the screen.
        if(render)
            Graphics.Blit(bgRT, null);
    }
}
