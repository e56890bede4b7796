/*
 * Opens a UniWebView either at a streaming-asset path or with HTML text held in the inspector
 * fields. Both load methods get their view from CreateWebView, which reuses or creates an object
 * named "WebView" with the component and its toolbar shown, then show it with no transition edge
 * over 0.4 seconds.
 */
using UnityEngine;

public class LocalHTMLSceneManager : MonoBehaviour
{
	public string fileName;
	public string htmlText;
	
	public void LoadFromFile()
	{
        UniWebView webView = CreateWebView();
		
		webView.url=UniWebViewHelper.streamingAssetURLForPath(fileName);
		webView.Load();
		webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
    }
	
	public void LoadFromText()
	{
		UniWebView webView = CreateWebView();
		
		webView.LoadHTMLString(htmlText, null);
		webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
	}
	
	/// <summary>
	/// Reuses the WebView object and its UniWebView component if present.
	/// </summary>
	private UniWebView CreateWebView()
	{
		// GameObject.Find returns only active objects, so an inactive "WebView" object is not
		// reused and a second one is created.
		GameObject webObj = GameObject.Find("WebView");
		if (webObj == null)
		{
			webObj = new GameObject("WebView");
		}
        UniWebView webView = webObj.GetComponent<UniWebView>();
        if (webView == null)
        {
            webView = webObj.AddComponent<UniWebView>();
        }
        webView.toolBarShow = true;

        return webView;
    }
}
