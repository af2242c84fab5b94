/*
 * Immediate-mode settings overlay, laid out at a fixed 640x360 and scaled to the screen. A
 * Settings button pauses the game and opens a menu to reload the scene, choose tap or swipe
 * movement options, or apply the latest save point. Both tap and swipe choices are saved to
 * PlayerPrefs. A tap choice is also converted to a gravity scale and sent to
 * OnGravityScaleChangeEvent subscribers, and this happens once in Start when a saved value exists.
 * Escape quits the application.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour 
{
	public GUIStyle style;
	/// <summary>
	/// These fields are static, so the chosen options are shared by every instance and keep their
	/// values across scene reloads.
	/// </summary>
	private static int tapSelectionOptionInt = 0;
	private static int swipeSelectionOptionInt = 0;
	private string[] tapMoveOptionsStrings = new string[]{"Option 1", "Option 2", "Option 3"};
	private string[] swipeMoveOptionsStrings = new string[]{"Option 1", "Option 2"};
	
	private bool inTapSettings = false;
	private bool inSwipeSettings = false;
	private Vector3 scale; //our scale on the screen
	private float originalWidth = 640;
	private float originalHeight = 360;
	private bool firstRun = true;
	
	
	private bool inSettings = false;

	public event GravityScaleChangeDelegate OnGravityScaleChangeEvent;


	void Start()
	{
		// Only a saved tap option raises the event here; listeners that subscribe after this Start
		// get no initial value.
		if ( PlayerPrefs.HasKey ("TapMoveOption") ) 
		{
			tapSelectionOptionInt = PlayerPrefs.GetInt("TapMoveOption");

			float newValue = GameConstants.GetGravityScaleValue(tapSelectionOptionInt);
			fireGravityScaleValueChanaged(newValue);
		}

		if ( PlayerPrefs.HasKey ("SwipeMoveOption") ) 
		{
			swipeSelectionOptionInt = PlayerPrefs.GetInt("SwipeMoveOption");
		}		
	}

	private void fireGravityScaleValueChanaged(float newValue)
	{
		// The event is null when nothing has subscribed, and invoking it then would throw.
		if (OnGravityScaleChangeEvent != null)
		{
			OnGravityScaleChangeEvent(newValue);
		}		
	}

	void Update()
	{
		//check for escape for Android
		if(Input.GetKeyDown(KeyCode.Escape))
		{		
			//quit/exit
			Application.Quit();
		}
	}
	
	void OnGUI()
	{
		// On a 1280x720 screen both factors are 2, so every Rect below is written in 640x360 units
		// and drawn doubled.
		scale.x = Screen.width/originalWidth; //calculate hor scale
		scale.y = Screen.height/originalHeight; //this in vert scale
		scale.z = 1;
		// The previous matrix is restored at the end, so other OnGUI code is not affected by this
		// scaling.
		var svMat = GUI.matrix; //save current matrix
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale); //substitute matrix - only scale is altered
		// Only one panel is drawn per pass: the option picker first, then the settings menu, and
		// otherwise just the Settings button.
		if(inTapSettings || inSwipeSettings)
		{
			// A 200x200 area centred in the 640x360 layout, with its top-left corner at (220, 80).
			GUILayout.BeginArea(new Rect((originalWidth/2) - 100, (originalHeight/2) - 100, 200, 200), style);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label ("Movement Options:");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();

			if (inTapSettings)
			{
				tapSelectionOptionInt = GUILayout.SelectionGrid(tapSelectionOptionInt,tapMoveOptionsStrings,1);
				if(GUILayout.Button("Done"))
				{
					inTapSettings = false;
					// Leaving the picker restores the time scale, which was set to 0 when Settings
					// was opened.
					Time.timeScale = 1f;
					PlayerPrefs.SetInt("TapMoveOption",tapSelectionOptionInt);
					PlayerPrefs.Save();

					float newValue = GameConstants.GetGravityScaleValue(tapSelectionOptionInt);
					fireGravityScaleValueChanaged(newValue);
				}
			}
			else
			{
				swipeSelectionOptionInt = GUILayout.SelectionGrid(swipeSelectionOptionInt,swipeMoveOptionsStrings,1);
				if(GUILayout.Button("Done"))
				{
					inSwipeSettings = false;
					Time.timeScale = 1f;
					PlayerPrefs.SetInt("SwipeMoveOption",swipeSelectionOptionInt);
					PlayerPrefs.Save();
				}
			}

			GUILayout.EndArea ();
		}
		else if(inSettings)
		{
			// RepeatButton returns true for as long as it is held, whereas Button fires once on
			// release.
			if (GUI.RepeatButton (new Rect (10, 10, 100, 100), "reload"))
			{
				Application.LoadLevel(Application.loadedLevel);
				inSettings = false;
				// timeScale is global, so it must be reset here or the reloaded scene would stay
				// paused.
				Time.timeScale = 1f;
			}
			if(GUI.RepeatButton (new Rect(120,10,100,100),"Tap Settings"))
			{
				inTapSettings = true;
				inSettings = false;
			}
			if(GUI.RepeatButton (new Rect(230,10, 100, 100), "Swipe Settings"))
			{
				inSwipeSettings = true;
				inSettings = false;
			}
			if(GUI.Button (new Rect(340,10,100,100), "L P"))
			{
				LevelManager.Instance.CurrentLevel.ApplyLatestSavePoint();
				inSettings = false;
				Time.timeScale = 1f;
			}
		}
		else
		{
			if (GUI.Button (new Rect(originalWidth - 80, 10, 70, 50), "Settings"))
			{
				// A time scale of 0 pauses time-based movement while the menus are open.
				Time.timeScale = 0f;
				inSettings = true;
			}
		}
		GUI.matrix = svMat; //restore matrix	
	}

	public int getSelectedTapMovementoption()
	{
		return tapSelectionOptionInt;
	}

	public int getSelectedSwipeMovementoption()
	{
		return swipeSelectionOptionInt;
	}


	// delegate which receives new updates on the gravity scale value
	public delegate void GravityScaleChangeDelegate(float value);

}
