using UnityEngine;

public class WorldToViewportTest : MonoBehaviour {
    public Transform otherTransform;
    public float width;
    public float height;
	// Use this for initialization
	void Start () {
        // Throws if the named object is absent, because .transform is read on a null result.
        otherTransform = GameObject.Find("itemitemitem").transform;
        CalculateSize();
	}
    
    // Update is called once per frame
	void Update () {
        // Screen pixels scaled to NGUI virtual units, then moved by half the virtual screen size,
        // e.g. 1280x720 gives (640,360).
        Vector3 uiPosition = Camera.main.WorldToScreenPoint(transform.position) * (height / Screen.height);
        Vector3 halfSize = new Vector3(width, height, 0) / 2;
        uiPosition -= halfSize;
        if (otherTransform != null)
        {
            otherTransform.localPosition = uiPosition;
        }
	}

    public void CalculateSize()
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(otherTransform);
        // Ratio of NGUI virtual height to pixel height; e.g. activeHeight 720 on a 1440 px screen
        // gives 0.5.
        float ratio = (float)root.activeHeight / Screen.height;
        width = Mathf.Ceil(Screen.width * ratio);
        height = Mathf.Ceil(Screen.height * ratio);
    }
}
