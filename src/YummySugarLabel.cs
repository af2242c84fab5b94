/*
 * Shows a label at the player's screen position that then floats upward, grows and fades. Start
 * takes the player transform, finds the cameras that draw the player's and the label's layers,
 * hides the children and places the label over the player once. Without a player the component
 * disables itself. Update then moves, scales and fades the label every frame through its UIPanel.
 */
using UnityEngine;

public class YummySugarLabel : MonoBehaviour
{
    public bool disableIfInvisible = true;
    private Transform target;

    private Transform mTrans;
    private Camera mGameCamera;
    private Camera mUICamera;
    private bool mIsVisible;
    private UIPanel panelToDealWith; 
    
    private float currentAlpha = 1;
    private float scaleFactor = 0.1f;
	
    void Awake()
    {
        mTrans = base.transform;
       	// Update sets alpha on this panel, so the object needs a UIPanel.
       	panelToDealWith =  base.gameObject.GetComponent<UIPanel>();
    }
    
    void Start()
    {
        target = PlayerManager.Instance.GetPlayer();

        if (target != null)
        {
            mGameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
            mUICamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
            SetVisible(false);
        }
        else
        {
            // No player to start over: Update is disabled and there is no position to set.
            enabled = false;
            return;
        }
        SetInitialPosition();
    }

    void SetVisible(bool val)
    {
        mIsVisible = val;

        for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
        {
            NGUITools.SetActive(mTrans.GetChild(i).gameObject, val);
        }
    }
    
    public void SetInitialPositionThroughUICamera()
    {
    	UnityEngine.Transform myYummy = base.transform.FindChild("Yummy");
    	UnityEngine.Transform target = PlayerManager.Instance.GetPlayer();
    	if(target != null)
    	{
	    	// The player's world position goes to screen pixels through the main camera, then back
	    	// to world space through the UI camera.
	    	UnityEngine.Vector3 desired = UnityEngine.Camera.main.WorldToScreenPoint(target.transform.position);
	        UnityEngine.Camera uiCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);
	        UnityEngine.Vector3 uiPos = uiCamera.ScreenToWorldPoint(desired);
	        base.transform.position = uiPos;
    	}
    }
    
    void SetInitialPosition()
    {
    	UnityEngine.Vector3 vect = mGameCamera.WorldToViewportPoint(target.transform.position);
    	// Visible means in front of the camera and strictly inside the viewport; for example (0.5,
    	// 0.5, 10) passes, while x of 1.2 or z of -3 fails.
    	bool visible = vect.z > 0f && vect.x > 0f && vect.x < 1f && vect.y > 0f && vect.y < 1f;
        if (disableIfInvisible)
        {
            // Children are toggled only when visibility changes.
            if (mIsVisible != visible) SetVisible(visible);
        }

        if (visible)
        {
            // Both cameras share viewport coordinates, so the UI camera maps the same screen spot
            // into its own world space; the local position is then rounded to whole units.
            transform.position = mUICamera.ViewportToWorldPoint(vect);

            vect = mTrans.localPosition;
            vect.x = Mathf.RoundToInt(vect.x);
            vect.y = Mathf.RoundToInt(vect.y);
            vect.z = 0f;
            mTrans.localPosition = vect;
        }
    }
     
    void Update()
    {
    	// Alpha falls by 1 per second from 1, so the label is faded out after about one second.
    	currentAlpha -= Time.deltaTime;
    	panelToDealWith.alpha = currentAlpha;
    	// The label rises 500 local units per second.
    	mTrans.localPosition = new UnityEngine.Vector3(mTrans.localPosition.x,mTrans.localPosition.y + 500 * Time.deltaTime,0);
    	// Scale grows by 2 per second from 0.1 and takes about 0.45 s to reach 1; the check comes
    	// before the add, so the last step can pass 1, for example 0.98 to about 1.01 at 60 fps.
    	if(scaleFactor<1.0f){
    		scaleFactor += 2.0f * Time.deltaTime;
    	}
    	mTrans.localScale = new UnityEngine.Vector3(scaleFactor,scaleFactor,1.0f);
    }
}
