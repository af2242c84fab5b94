/*
 * Stand-in for NGUI's controls (UIButton, UIImageButton, UISlider, UIGrid). Not the real library:
 * own code written from the callers in src/. UIButton.Click(GameObject) is the host's click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A clickable button. It shows normalSprite or disabledSprite on the UISprite of its object, and
/// runs its onClick delegates after the object's OnClick messages (see Click).
/// </summary>
public class UIButton : MonoBehaviour
{
	/// <summary>The button whose onClick delegates are running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	[SerializeField] string mHoverSprite;
	[SerializeField] string mPressedSprite;
	[SerializeField] string mDisabledSprite;
	[SerializeField] bool mIsEnabled = true;

	public string normalSprite
	{
		get
		{
			InitNormal();
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			if (isEnabled) SetSprite(value);
		}
	}

	public string hoverSprite
	{
		get { return mHoverSprite; }
		set { mHoverSprite = value; }
	}

	public string pressedSprite
	{
		get { return mPressedSprite; }
		set { mPressedSprite = value; }
	}

	public string disabledSprite
	{
		get { return mDisabledSprite; }
		set
		{
			mDisabledSprite = value;
			if (!isEnabled) SetSprite(value);
		}
	}

	/// <summary>A disabled button ignores clicks and shows its disabled sprite.</summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			InitNormal();
			mIsEnabled = value;
			SetSprite(value ? mNormalSprite : mDisabledSprite);
		}
	}

	void Awake()
	{
		InitNormal();
	}

	// The normal sprite defaults to the sprite the object shows before any state change.
	void InitNormal()
	{
		if (string.IsNullOrEmpty(mNormalSprite) && mIsEnabled)
		{
			UISprite sp = GetComponent<UISprite>();
			if (sp != null) mNormalSprite = sp.spriteName;
		}
	}

	void SetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return;
		UISprite sp = GetComponent<UISprite>();
		if (sp != null) sp.spriteName = name;
	}

	/// <summary>
	/// The host's click on go: nothing (false) if go is not active in the hierarchy or its button
	/// is disabled; else every MonoBehaviour of go gets OnClick, then the button's onClick run.
	/// </summary>
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIButton btn = go.GetComponent<UIButton>();
		if (btn != null && !btn.isEnabled) return false;
		UIImageButton ib = go.GetComponent<UIImageButton>();
		if (ib != null && !ib.isEnabled) return false;

		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);

		if (btn != null)
		{
			UIButton previous = current;
			current = btn;
			EventDelegate.Execute(btn.onClick);
			current = previous;
		}
		return true;
	}
}

/// <summary>A button that swaps the sprite of a target UISprite; disabled, it ignores clicks.</summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	[SerializeField] bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			if (target == null) target = GetComponent<UISprite>();
			string name = value ? normalSprite : disabledSprite;
			if (target != null && !string.IsNullOrEmpty(name)) target.spriteName = name;
		}
	}
}

/// <summary>
/// A slider with a value from 0 to 1. Setting a new value runs onChange (UISlider.current is the
/// slider meanwhile); Start runs it once so listeners show the starting value.
/// </summary>
public class UISlider : MonoBehaviour
{
	public static UISlider current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			Notify();
		}
	}

	void Start()
	{
		Notify();
	}

	void Notify()
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(onChange);
		current = null;
	}
}

/// <summary>Lays its active children out in rows of cells (maxPerLine per row, 0 = one row).</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;
	public bool sorted = false;
	public bool hideInactive = true;

	/// <summary>Places each child at (column * cellWidth, -row * cellHeight), keeping its z.</summary>
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) children.Add(t);
		}
		if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0;
		int y = 0;
		foreach (Transform t in children)
		{
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
