/*
 * Draws the level's energy as three filled sprites and drives a hint popup. Each frame the energy
 * fraction of MAX_UNITS is smoothed into currentWidth and copied to all three bars, while the raw
 * value goes to the parent Animator. Energy changes at or above animThreshold fire increment or
 * decrement triggers. Hint state is static so ShowEnergyHint works without an instance, and
 * OnDestroy resets it.
 */
using UnityEngine;

public class EnergyBar : MonoBehaviour 
{
	
	public UISprite blueEnergyBar;
	public UISprite redEnergyBar;
	public UISprite whiteEnergyBar;
	private float currentWidth = 1.0f; // the current width of the health bar from 0 to 1
	private float velocity;
	
	public float animThreshold = 1f;
	private Animator anim;
	
	private static UI2DSprite hintSprite; 
	
	// energy hint controlling fields
	private  float HINT_MAX_TIME = 2;
	private  static float currentAlphaValue;
	private  static bool alphaIsFalling;
	private static float hintTimeAppeared;
	private static int timeAppearedAtLevel;
	private static bool showingHint;
	
	private static Transform energyHintTransform = null; 
	
	void Awake ()
	{
		currentWidth = 1.0f;
		anim = transform.parent.GetComponent<Animator>();
		LevelManager.Instance.CurrentLevel.Energy.OnEnergyDecrement += OnEnergyDecrement;
		LevelManager.Instance.CurrentLevel.Energy.OnEnergyIncrement += OnEnergyIncrement;
		
		// The hint references are static, so the last EnergyBar to wake owns them; a scene object
		// named EnergyHintItem must exist or this line throws.
		energyHintTransform = GameObject.Find("EnergyHintItem").transform;
		hintSprite = energyHintTransform.GetComponent<UI2DSprite>();
		
		if(hintSprite != null)
		{
			hintSprite.alpha = currentAlphaValue;
		}
	}
	
	public static void ShowEnergyHint()
	{
		if(!GameConstants.CanDisplayHints())
		{
			return;
		}
		// A new showing is allowed only until three fades have completed, since the counter grows
		// only when a fade finishes.
		if(timeAppearedAtLevel<3)
		{	
			if(hintSprite != null)
			{
				hintSprite.alpha = 1f;
			}
			currentAlphaValue =1f;
			hintTimeAppeared = 0;
			alphaIsFalling = false;
			showingHint = true;
		}
	}
	
	public static void HideEnergyHint()
	{
	}
	
	// Update is called once per frame
	
	void Update()
	{
		float perc = LevelManager.Instance.CurrentLevel.Energy.GetEnergyValue() / EnergyModel.MAX_UNITS;
		// Smooth time is deltaTime times 10, about 0.17 s at 60 fps, so the bar eases toward the
		// target instead of jumping; energy 40 gives a target of 0.4.
		currentWidth = Mathf.SmoothDamp(currentWidth, perc, ref velocity, Time.deltaTime * 10f);
		
		whiteEnergyBar.fillAmount = redEnergyBar.fillAmount = blueEnergyBar.fillAmount = currentWidth;
		
		anim.SetFloat("energy", LevelManager.Instance.CurrentLevel.Energy.GetEnergyValue());
		
		//updating hints
		if(showingHint)
		{
			// The hint stays opaque for HINT_MAX_TIME (2 s), then alpha drops by 4 per second,
			// fading in about a quarter second before the hint closes.
			if(alphaIsFalling)
			{
				if(currentAlphaValue >=0)
				{
					currentAlphaValue -= 4*Time.deltaTime;
				}else
				{
					alphaIsFalling = false;
					timeAppearedAtLevel ++;
					showingHint = false;
					HideEnergyHint();
				}
			}
			if(hintTimeAppeared <= HINT_MAX_TIME)
			{
				hintTimeAppeared+=Time.deltaTime;
			}else
			{
				alphaIsFalling =true;
			}
		}
		hintSprite.alpha = currentAlphaValue;
		
	}
	
	void OnEnergyDecrement(float amount)
	{
		if(amount>=animThreshold)
		{
			anim.SetTrigger("decEnergy");
		}
	}
	void OnEnergyIncrement(float amount)
	{
		if(amount>=animThreshold)
		{
			anim.SetTrigger("incEnergy");
		}
	}

	void OnDestroy()
	{
		LevelManager.Instance.CurrentLevel.Energy.OnEnergyDecrement -= OnEnergyDecrement;
		LevelManager.Instance.CurrentLevel.Energy.OnEnergyIncrement -= OnEnergyIncrement;
		currentAlphaValue = 0;
		showingHint = false;
		alphaIsFalling = false;
		hintTimeAppeared  = 0;
		timeAppearedAtLevel = 0;
	}
}
