// Stand-in for the UniWebView plugin (UniWebView): there is no browser here and nothing is drawn; the
// component keeps the URL it was asked to load and raises OnLoadComplete on a later frame: success for a
// page it was given, failure for an empty url. Show/Hide only call their finish action.
using System;
using StubServices;
using UnityEngine;

public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }

public struct UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}

public struct UniWebViewMessage
{
	public string path;
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public event LoadCompleteDelegate OnLoadComplete;

	public string url;
	public UniWebViewEdgeInsets insets;
	public bool toolBarShow;

	public void Load()
	{
		bool ok = !string.IsNullOrEmpty(url);
		Later.Run(() => LoadComplete(ok, ok ? null : "url is empty"));
	}

	public void LoadHTMLString(string htmlString, string baseUrl)
	{
		Later.Run(() => LoadComplete(true, null));
	}

	public void Show(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction = null)
	{
		if (finishAction != null) Later.Run(finishAction);
	}

	public void Hide(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction = null)
	{
		if (finishAction != null) Later.Run(finishAction);
	}

	public void HideToolBar(bool animate)
	{
		toolBarShow = false;
	}

	// No page runs scripts here.
	public void AddJavaScript(string javaScript) { }
	public void EvaluatingJavaScript(string javaScript) { }

	void LoadComplete(bool success, string error)
	{
		if (this != null && OnLoadComplete != null) OnLoadComplete(this, success, error);
	}
}
