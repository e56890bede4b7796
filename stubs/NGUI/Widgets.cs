// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UI2DSprite, UITexture, UIPanel,
// UIRoot, UIAtlas, UISpriteData, UICamera): they keep what they are given so it can be read back;
// nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
	public abstract void SetRect(float x, float y, float width, float height);
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get => mColor; set => mColor = value; }
	public override float alpha { get => mColor.a; set => mColor.a = value; }
	public int depth { get => mDepth; set => mDepth = value; }
	public int width { get => mWidth; set => mWidth = value; }
	public int height { get => mHeight; set => mHeight = value; }

	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }

	// Size only, rounded as NGUI does; the pivot set in the editor is unknown, so the position stays.
	public override void SetRect(float x, float y, float width, float height)
	{
		mWidth = Mathf.FloorToInt(width + 0.5f);
		mHeight = Mathf.FloorToInt(height + 0.5f);
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;

	public string text { get => mText; set => mText = value ?? ""; }
	public int fontSize { get => mFontSize; set => mFontSize = value; }
}

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

// An atlas: its sprite list. The art is not shipped, so a sprite it has not seen is added blank
// (zero size) under the asked name.
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();


	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		UISpriteData sp = mSprites.Find(s => s.name == name);
		if (sp == null) { sp = new UISpriteData { name = name }; mSprites.Add(sp); }
		return sp;
	}
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;
	UIAtlas mAtlas;

	public string spriteName { get => mSpriteName; set => mSpriteName = value; }
	public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }

	// The atlas's entry for spriteName; without an atlas (no art shipped) a blank entry of that name.
	public UISpriteData GetAtlasSprite()
	{
		if (mAtlas != null) return mAtlas.GetSprite(mSpriteName);
		return string.IsNullOrEmpty(mSpriteName) ? null : new UISpriteData { name = mSpriteName };
	}

	// Takes the size of the sprite in the atlas, as NGUI does (never below 2 pixels).
	public void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		mWidth = Mathf.Max(2, sp.width + sp.paddingLeft + sp.paddingRight);
		mHeight = Mathf.Max(2, sp.height + sp.paddingTop + sp.paddingBottom);
	}
}

public class UI2DSprite : UIWidget
{
	[SerializeField] Sprite mSprite;

	public Sprite sprite2D { get => mSprite; set => mSprite = value; }
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public Texture mainTexture { get => mTexture; set => mTexture = value; }
	// The prefab's material is not shipped: a blank one stands in until one is set.
	public Material material { get => mMat != null ? mMat : (mMat = new Material()); set => mMat = value; }
	public Rect uvRect { get => mRect; set => mRect = value; }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }

	// Panels clip nothing here, as nothing is drawn.
	public override void SetRect(float x, float y, float width, float height) { }
}

public class UIRoot : MonoBehaviour
{
	public int manualWidth = 1280;
	public int manualHeight = 720;
}

// The camera that takes the UI's touches. currentCamera is the one that handled this frame's events.
public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	public static Camera currentCamera;
	public static Camera mainCamera => list.Count > 0 ? list[0].GetComponent<Camera>() : null;

	void OnEnable()
	{
		list.Add(this);
		if (currentCamera == null) currentCamera = GetComponent<Camera>();
	}
	void OnDisable() { list.Remove(this); }
	void Update() { currentCamera = GetComponent<Camera>(); }
}
