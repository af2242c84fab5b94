/*
 * Plays the star sprite frames whose names start with the prefix once, then hands over to the
 * StartsManager on StarsManagerContainer. Frames are collected from the atlas and sorted by name,
 * and Update advances one frame every 1/FPS seconds. After the last frame it shows the matching
 * full star and, if the manager is Automatic, starts the next star's delay coroutine. It then
 * fires the finished event and stops updating.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Star sprite animation.
/// </summary>

[RequireComponent(typeof(UISprite))]
[ExecuteInEditMode]
public class StarAnimation : MonoBehaviour
{
	UISprite mSprite;
	float mDelta = 0f;
	int mIndex = 0;
	public Transform StarsManagerContainer;
	
	bool repeat = false;
	bool finished = false;
	
	public int StarNumber = 0;

	[SerializeField] int mFPS = 30;
	[SerializeField] string mPrefix = string.Empty;
	List<string> mSpriteNames = new List<string>();
	
	/// <summary>
	/// Frames per second of the animation.
	/// </summary>

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }

	/// <summary>
	/// Sprite name prefix used to filter sprites.
	/// </summary>

	public string namePrefix
	{
		get
		{
			return mPrefix;
		}
		set
		{
			if (mPrefix != value)
			{
				mPrefix = value;
				RebuildSpriteList();
			}
		}
	}

	/// <summary>
	/// Rebuild the sprite list first thing.
	/// </summary>

	void Start () {RebuildSpriteList();}

	/// <summary>
	/// Advance the animation.
	/// </summary>

	void Update ()
	{
		if(finished == true)
		{
			return;
		}
		// Needs at least two frames and play mode; with a single frame or in edit mode the sprite
		// is left as it is.
		if (mSpriteNames.Count > 1 && Application.isPlaying)
		{
			mDelta += Time.deltaTime;
			// Example: at 30 FPS the rate is 0.0333 s, so a 0.05 s frame advances one frame and
			// carries 0.0167 s toward the next. With mFPS at 0 the rate is 0, so the animation
			// advances every frame and mDelta resets to 0.
			float rate = (mFPS > 0) ? 1f / mFPS : 0;

			if (rate < mDelta)
			{
				mDelta = (rate > 0f) ? mDelta - rate : 0f;
				if (++mIndex >= mSpriteNames.Count)
				{
					// With repeat off, reaching the end finishes the animation. After notifying
					// the manager, mIndex resets, so the sprite is left on the first frame.
					if(repeat == false)
					{
						finished = true;
						StartsManager starsManager = StarsManagerContainer.GetComponent<StartsManager>();
						if(starsManager != null)
						{
							starsManager.ShowCorrespondingFullStar(StarNumber);
							if(starsManager != null && starsManager.Automatic)
							{
								// The coroutine runs on this component. It advances the manager's
								// counter and, after starShowDelay, activates the next star.
								StartCoroutine(starsManager.StartReached());
							}
							starsManager.fireStarPlayFinished();
						}
						else
						{
							// Without a manager this returns before the index resets, so the
							// sprite stays on the last frame and finished stops further updates.
							return;
						}
					}
					mIndex = 0;
				}
				mSprite.spriteName = mSpriteNames[mIndex];
				mSprite.MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// Rebuild the sprite list after changing the sprite name.
	/// </summary>

	void RebuildSpriteList ()
	{
		if (mSprite == null)
			mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();

		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> sprites = mSprite.atlas.spriteList;

			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];

				// An empty prefix takes every sprite in the atlas.
				if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(sprite.name);
				}
			}
			// Frames play in name order, so the names must sort in playback sequence.
			mSpriteNames.Sort();
		}
	}
}
