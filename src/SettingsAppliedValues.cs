/*
 * Static store for the movement tuning values shared by the settings UI and gameplay code. The
 * static constructor loads them from PlayerPrefs on first use of the class, and SaveValues writes
 * them back. ApplyPredefinedSettings overwrites them with a preset and raises
 * OnSettingsChangedDelegate for listeners. The getters treat zero as unset and return a fallback
 * instead.
 */
using UnityEngine;

public class SettingsAppliedValues 
{
	public delegate void SettingsChangedDelegate();

	public static event SettingsChangedDelegate OnSettingsChangedDelegate;

	/// <summary>
	/// These initializers run before the static constructor, which then replaces every field with
	/// the value loaded from PlayerPrefs.
	/// </summary>
	public static float gravityValue = 14;
	public static float dragValue = 3;
	public static float xForceValue = 4;
	public static float yForceValue = 14;
	public static float maxXVelocity = 6;
	public static float maxYVelocity = 10;
	public static int turboOption = 0;

	static SettingsAppliedValues()
  	{
		LoadValueFromPersistance();
		
  	}

	public static void SaveValues()
	{
		PlayerPrefs.SetFloat("XForceValue",xForceValue);
		PlayerPrefs.SetFloat("YForceValue",yForceValue);
		PlayerPrefs.SetFloat("DragValue",dragValue);
		PlayerPrefs.SetFloat("GravityValue",gravityValue);
		PlayerPrefs.SetFloat("maxXVelocity",maxXVelocity);
		PlayerPrefs.SetFloat("maxYVelocity",maxYVelocity);
		PlayerPrefs.SetInt("turboOption",turboOption);
		
		// PlayerPrefs.Save writes the values to storage immediately rather than waiting for the
		// application to quit.
		PlayerPrefs.Save();
	}

	public static void  LoadValueFromPersistance()
	{
		// Keys that have never been saved read as 0.
		xForceValue =  PlayerPrefs.GetFloat("XForceValue");
		yForceValue = PlayerPrefs.GetFloat("YForceValue");
		dragValue = PlayerPrefs.GetFloat("DragValue");
		gravityValue = PlayerPrefs.GetFloat("GravityValue");
		 maxXVelocity = PlayerPrefs.GetFloat("maxXVelocity");
		 maxYVelocity = PlayerPrefs.GetFloat("maxYVelocity");
		 turboOption = PlayerPrefs.GetInt("turboOption");
		
		
		// An X force of 0 is taken to mean nothing was saved, so the six movement fields get the
		// preset 2 values. turboOption keeps whatever was read.
		if (xForceValue == 0)
		{
			 gravityValue = 10;
		 	 dragValue = 1;
		 	 xForceValue = 30;
		 	 yForceValue = 22;
		 	 maxXVelocity = 8;
		 	 maxYVelocity = 10;
			
		}
		
	}
	
	/// <summary>
	/// A number other than 1 or 2 changes no value but still raises the event.
	/// </summary>
	public static void ApplyPredefinedSettings(int number)
	{
		if(number == 1)
		{
			 gravityValue = 14;
			 dragValue = 3;
			 xForceValue = 4;
			 yForceValue = 14;
			 maxXVelocity = 6;
			 maxYVelocity = 10;
		}
		else if(number == 2)
		{
			 gravityValue = 10;
			 dragValue = 1;
			 xForceValue = 30;
			 yForceValue = 22;
			 maxXVelocity = 8;
			 maxYVelocity = 10;
			
		}
		
		if(OnSettingsChangedDelegate != null)
		{
			OnSettingsChangedDelegate();
		}
	}
	
	/// <summary>
	/// Zero counts as unset here: X and Y force fall back to Sperm.pinchForceValues x and y, and
	/// gravity falls back to its z.
	/// </summary>
	public static float getXForceValue()
	{
		if(xForceValue != 0)
		{
			return xForceValue; 
		}
		else
		{
			return Sperm.pinchForceValues.x;
		}
	}
	
	public static float getYForceValue()
	{
		if(yForceValue != 0)
		{
			return yForceValue; 
		}
		else
		{
			return Sperm.pinchForceValues.y;
		}
	}
	
	
	public static float GetGravityValue()
	{
		if(gravityValue != 0)
		{
			return gravityValue; 
		}
		else
		{
			return Sperm.pinchForceValues.z;
		}
	}
	/// <summary>
	/// A drag of zero falls back to the player's drag value from PlayerManager.
	/// </summary>
	public static float GetDragValue()
	{
		if(dragValue != 0)
		{
			return dragValue; 
		}
		else
		{
			return PlayerManager.Instance.getPlayerDragValue();
		}
	}
	
	/// <summary>
	/// Both max velocities fall back to 100 when zero, which fills the slider completely.
	/// </summary>
	public static float getMaxXVelocity()
	{
		if(maxXVelocity != 0)
		{
			return maxXVelocity; 
		}
		else
		{
			return 100;
		}
	}
	
	
	public static float getMaxYVelocity()
	{
		if(maxYVelocity != 0)
		{
			return maxYVelocity; 
		}
		else
		{
			return 100;
		}
	}
	
	
}
