/*
 * Stand-in for NGUI's widgets and panels (UIRect, UIWidget, UILabel, UISprite, UI2DSprite, UIAtlas,
 * UISpriteData, UIPanel, UIRoot). Not the real library: own code written from the callers in src/.
 * Nothing is drawn; the widgets keep their state (text, sprite name, alpha, size, depth) in plain
 * fields so the host can read what the game shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Common base of widgets and panels: something with an alpha (used by TweenAlpha).</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

/// <summary>A rectangle of the UI with a color, a draw depth and a size in UI units.</summary>
public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = Math.Max(value, 2); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = Math.Max(value, 2); }
	}

	/// <summary>Asks for the geometry to be rebuilt; with no rendering there is nothing to rebuild.</summary>
	public virtual void MarkAsChanged()
	{
	}

	/// <summary>Snaps the widget to whole UI units.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		transform.localPosition = pos;
	}
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

/// <summary>One sprite of an atlas: its name and its size in pixels.</summary>
[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width = 0;
	public int height = 0;
}

/// <summary>A sheet of named sprites (kept on a prefab and referenced by sprites).</summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
		set { mSprites = value ?? new List<UISpriteData>(); }
	}

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < mSprites.Count; ++i)
			if (mSprites[i] != null && mSprites[i].name == name) return mSprites[i];
		return null;
	}
}

/// <summary>A widget showing one sprite of an atlas, optionally partly filled.</summary>
public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	/// <summary>Filled part of the sprite, 0 to 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>Sizes the widget to its sprite's pixel size in the atlas, then snaps it.</summary>
	public override void MakePixelPerfect()
	{
		UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sd != null && sd.width > 0 && sd.height > 0)
		{
			width = sd.width;
			height = sd.height;
		}
		base.MakePixelPerfect();
	}
}

/// <summary>A widget showing a Unity Sprite. nextSprite is applied on the next Update.</summary>
public class UI2DSprite : UIWidget
{
	public Sprite nextSprite;
	[SerializeField] Sprite mSprite;
	[SerializeField] Material mMat;

	public Sprite sprite2D
	{
		get { return mSprite; }
		set { mSprite = value; }
	}

	public Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	protected virtual void Update()
	{
		if (nextSprite != null)
		{
			if (nextSprite != mSprite) sprite2D = nextSprite;
			nextSprite = null;
		}
	}
}

/// <summary>Groups the widgets under it: an alpha multiplied into them and a draw depth.</summary>
public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}
}

/// <summary>
/// The top of a UI hierarchy. Every enabled root in the scene is in UIRoot.list (added in OnEnable,
/// removed in OnDisable; roots destroyed without messages are dropped when the list is read).
/// activeHeight is the virtual screen height in UI units.
/// </summary>
public class UIRoot : MonoBehaviour
{
	static List<UIRoot> mList = new List<UIRoot>();

	public static List<UIRoot> list
	{
		get
		{
			mList.RemoveAll(r => r == null);
			return mList;
		}
	}

	public int manualHeight = 720;

	public int activeHeight
	{
		get { return Math.Max(manualHeight, 2); }
	}

	protected virtual void OnEnable()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	protected virtual void OnDisable()
	{
		mList.Remove(this);
	}
}
