using UnityEngine;

public class ScareRangeHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Forwards player or NPC contacts to the parent, which must have a scare method or SendMessage
    /// logs an error.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == GameConstants.PLAYER_OBJ_TAG || other.gameObject.tag == GameConstants.NPC_OBJ_TAG)
        {
            
            this.transform.parent.SendMessage("scare", other.transform);
        }
    }
}
