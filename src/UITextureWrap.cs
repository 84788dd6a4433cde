/*
 * Loads a texture by name into the UITexture on the same object, either from local resources
 * through IResFact, synchronously or asynchronously, or from a downloaded bundle through
 * DownloadManager. Setting textureFileName starts the load, and both load callbacks build a fresh
 * material from TexShader or the default unlit shader, attach the texture, optionally resize and
 * call finishHandler. Local assets are reference-counted through AssetRef and released on
 * replacement or Release; bundles are unloaded on a name change and in OnDestroy when isNeedUnload
 * is set.
 */
using UnityEngine;
using ZensaRix.Res;
using System.Timers;
using System.IO;

[RequireComponent(typeof(UITexture))]
[AddComponentMenu("NGUI/UI/UITextureWrap")]
[ExecuteInEditMode]
public class UITextureWrap : MonoBehaviour
{
    /// <summary>
    /// Chooses local resources (true) or DownloadManager bundles (false).
    /// </summary>
    public bool isUseLocalRes = true;
    public bool isAsyncLoad = true;
    public bool isNeedUnload = true;

    /// <summary>
    /// Called with two null arguments after each texture is applied.
    /// </summary>
    public System.Timers.ElapsedEventHandler finishHandler = null;
    public string textureFileName
    {
        get { return texFileName; }
        set
        {
            string prevFileName = texFileName;
            texFileName = value;
			// Null or empty names are stored but start no load.
			if(value == string.Empty
			   || value == null
			   || value.Length == 0)
			{
				return;
			}

			string extension = Path.GetExtension(texFileName);
            // Local names without an extension get ".png", e.g. "ui/bg" becomes "ui/bg.png".
            if (extension == string.Empty && isUseLocalRes)
            {
                texFileName += ".png";
            }

            enabled = true;
            if (!isUseLocalRes)
            {
                // Bundle names lose directory and extension, e.g. "icons/sword.png" becomes
                // "sword"; the previous bundle is unloaded first when its name differs.
                texFileName = Path.GetFileName(texFileName);
                if (extension != string.Empty)
                    texFileName = texFileName.Remove(texFileName.LastIndexOf(extension));
                if (isNeedUnload && !string.IsNullOrEmpty(prevFileName) && prevFileName != texFileName)
                    DownloadManager.Instance.UnloadBundle(Path.GetFileNameWithoutExtension(prevFileName));
                DownloadManager.Instance.LoadBundle(texFileName, texFileName, OnLoadOverLocalTexture);
                return;
            }

            if (isAsyncLoad)
            {
                // The callback is passed by its method name, "OnLoadOverTexture".
                ZensaRix.Res.IResFact.Inst().LoadAssetAsync(texFileName, this, "OnLoadOverTexture");
            }
            else
            {
                OnLoadOverTexture(string.Empty, ZensaRix.Res.IResFact.Inst().LoadAssetImmediately(texFileName));
            }
        }
    }

    /// <summary>
    /// Bundle load callback; a null object is ignored, and a load finishing after Release or before
    /// Start has found the UITexture is dropped.
    /// </summary>
    private void OnLoadOverLocalTexture(string str, object obj)
    {
        if (obj == null)
        {
            return;
        }

        if (!enabled) return;
        if (uiTexComp == null) return;
        if (null != uiTexComp.mainTexture)
        {
            uiTexComp.mainTexture = null;
        }
        if (uiTexComp.material != null)
        {
            uiTexComp.material = null;
        }

        var shader = TexShader!=null?TexShader:Shader.Find("Unlit/Transparent Colored");
        uiTexComp.material = new Material(shader);
        uiTexComp.material.color = Color.white;
        // Any held local asset is released, because the bundle texture replaces it.
        if (asset != null)
            asset.Release();
        uiTexComp.material.mainTexture = obj as Texture2D;

        if (autoResize) uiTexComp.MakePixelPerfect();
        if (finishHandler != null) finishHandler(null, null);
    }

    /// <summary>
    /// 自定义材质
    /// </summary>
    public Shader TexShader
    {
        get;
        set;
    }

    /// <summary>
    /// 默认显示的当前纹理
    /// </summary>
    public string defaultTextureName;

    /// <summary>
    /// 自动适应
    /// </summary>
    public bool autoResize = false;

    /// <summary>
    /// 资源
    /// </summary>
    private AssetRef asset;

    // Use this for initialization
    void Start()
    {
        uiTexComp = GetComponent<UITexture>();
        // texFileName starts null, not empty, so this returns only when the name was set to an
        // empty string; otherwise defaultTextureName, if any, is loaded.
        if (texFileName == string.Empty)
            return;

        if (!string.IsNullOrEmpty(defaultTextureName))
            textureFileName = defaultTextureName;
    }

    public UITexture uiTexComp = null;

    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        // Detaches texture and material without releasing the held asset or bundle.
        if (null != uiTexComp.mainTexture)
        {
            uiTexComp.mainTexture = null;
        }

        if (uiTexComp.material != null)
        {
            uiTexComp.material = null;
        }
    }

    /// <summary>
    /// 加载回调
    /// </summary>
    /// <param name="name">加载资源名</param>
    /// <param name="asset">加载后的资源</param>
    void OnLoadOverTexture(string name, AssetRef ar)
    {
        if (!enabled) return;
        if (uiTexComp == null) return;
        if (null != uiTexComp.mainTexture)
        {
            uiTexComp.mainTexture = null;
        }
        if (uiTexComp.material != null)
        {
            uiTexComp.material = null;
        }

        var shader = TexShader != null ? TexShader : Shader.Find("Unlit/Transparent Colored");
        uiTexComp.material = new Material(shader);
        uiTexComp.material.color = Color.white;
        if (this.asset != null)
            this.asset.Release();

        // AddRef keeps the new asset alive while shown; the previous one was released just above.
        this.asset = ar;
        this.asset.AddRef();

        uiTexComp.material.mainTexture = ar.Asset as Texture2D;

        //大小跟随图片变化
        if (autoResize) uiTexComp.MakePixelPerfect();
        if (finishHandler != null) finishHandler(null, null);
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        // Clearing enabled makes any load still in flight discard its result.
        enabled = false;
        uiTexComp.material = null;
        if (this.asset != null)
        {
            this.asset.Release();
            this.asset = null;
        }
    }

    /// <summary>
    /// This class's own flag, set when a load starts and cleared by Release; the load callbacks
    /// check it.
    /// </summary>
    private bool enabled = false;
    private string texFileName;

    void OnDestroy()
    {
        if (!isUseLocalRes && isNeedUnload)
        {
            // Uses the name without extension, matching the name the bundle was loaded under.
            texFileName = Path.GetFileNameWithoutExtension(texFileName);
            DownloadManager.Instance.UnloadBundle(texFileName);
        }
    }
}
