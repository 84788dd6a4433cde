/*
 * Manages one UniWebView component on this GameObject. Init and InitPost fetch or add the
 * component and start a load. The load callback shows the view or keeps the error text, and Close,
 * also run on app pause, hides and destroys it. _webView is the shared handle; it is cleared when
 * the view asks to close or when Close runs, and Close does nothing while it is null.
 */
using UnityEngine;
using System;


public class WebViewMonoHandle : MonoBehaviour {

    private UniWebView _webView;
    private String _errorMessage;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Handlers are attached only when the component is added here. A UniWebView already on the
    /// object is reused as it is, with whatever handlers it already has.
    /// </summary>
    public void Init(string url)
    {
        _webView = GetComponent<UniWebView>(); ;
        if (_webView == null)
        {
            _webView = gameObject.AddComponent<UniWebView>();
            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.OnWebViewShouldClose += OnWebViewShouldClose;
            _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
        }
        _webView.url = url;

        _webView.Load();
        _errorMessage = null;
    }

    /// <summary>
    /// Same setup as Init, but no url is set. The script goes to EvaluatingJavaScript, and then
    /// Load runs with the component's current url.
    /// </summary>
    public void InitPost(string javascript)
    {
        _webView = GetComponent<UniWebView>(); ;
        if (_webView == null)
        {
            _webView = gameObject.AddComponent<UniWebView>();
            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.OnWebViewShouldClose += OnWebViewShouldClose;
            _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
        }

        _webView.EvaluatingJavaScript(javascript);
        _webView.Load();
        _errorMessage = null;
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            webView.Show();
        }
        else
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
            _errorMessage = errorMessage;
        }
    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Debug.Log(message.rawMessage);
    }

    public void ShowAlertInWebview(float time, bool first)
    {
    }

    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.Log("js result: " + result);
    }

    /// <summary>
    /// Agrees to close only the view tracked here, and forgets it so that a later Close returns
    /// early.
    /// </summary>
    bool OnWebViewShouldClose(UniWebView webView)
    {
        if (webView == _webView)
        {
            _webView = null;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so removing the handlers after calling
    /// it still reaches the live component.
    /// </summary>
    public void Close()
    {
        if (_webView == null)
        {
            return;
        }
        _webView.Hide();
        Destroy(_webView);
        _webView.OnReceivedMessage -= OnReceivedMessage;
        _webView.OnLoadComplete -= OnLoadComplete;
        _webView.OnWebViewShouldClose -= OnWebViewShouldClose;
        _webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
        _webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
        _webView = null;
    }

    /// <summary>
    /// Ten percent of screen height, for example 192 on a 1920-pixel screen, goes in the third
    /// inset slot in portrait, with 5 in the other slots. In other orientations it goes in the
    /// first slot, with zeros elsewhere.
    /// </summary>
    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        int bottom = (int)(UniWebViewHelper.screenHeight * 0.1f);
        if (orientation == UniWebViewOrientation.Portrait)
        {
            return new UniWebViewEdgeInsets(5, 5, bottom, 5);
        }
        else
        {
            return new UniWebViewEdgeInsets(bottom, 0, 0, 0);
        }
    }

    /// <summary>
    /// Pausing closes the view outright, so after resuming it has to be opened again with Init or
    /// InitPost.
    /// </summary>
    void OnApplicationPause(bool aPause)
    {
        if (aPause)
        {
            Close();
        }
    }

    void OnApplicationFocus(bool force)
    {
    }

}
