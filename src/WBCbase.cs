/*
 * White blood cell that clones its child tentacle for each player or NPC that enters its trigger
 * or is passed to scare. Tentacles are keyed by instance id, so each object gets at most one until
 * removeSpermID frees its id. Each clone is placed at the template's position and rotation and
 * parented to this object.
 */
using UnityEngine;
using System.Collections;

public class WBCbase : AffectorBase
{

    protected WBCTentecle tentecle;
    protected Transform tentecleTrans;

    private System.Collections.ArrayList createdTentcles = new System.Collections.ArrayList();

	// Use this for initialization
	void Awake () {
        // Requires a child named "tentecle" with a WBCTentecle; that child is the template for
        // every clone.
        this.tentecleTrans = this.transform.FindChild("tentecle");
        this.tentecle = this.tentecleTrans.GetComponent<WBCTentecle>();
        this.createdTentcles.Contains(2);
	}
	
    void Start()
    {
       
    }


	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == GameConstants.PLAYER_OBJ_TAG || other.gameObject.tag == GameConstants.NPC_OBJ_TAG)
        {
            if (!this.createdTentcles.Contains(other.gameObject.GetInstanceID()))
            {
                VirusTracker tracker = other.transform.GetComponent<VirusTracker>();
                // Objects that enter must carry a VirusTracker. Armoured ones get no tentacle and
                // no recorded id, so they can trigger again later.
                if (tracker.ArmorOn)
                {
                    return;
                }
                

                Transform newTentcle = this.generateTentecle(other.transform);
                WBCTentecle newTentccleScript = newTentcle.GetComponent<WBCTentecle>();
                newTentccleScript.catchSperm(other.transform);

            }
        }
    }

    /// <summary>
    /// Private, reached by name through SendMessage from ScareRangeHandler on a child object.
    /// </summary>
    private void scare(Transform target)
    {
        if (!this.createdTentcles.Contains(target.gameObject.GetInstanceID()))
        {
            Transform newTentcle = this.generateTentecle(target);
            WBCTentecle newTentccleScript = newTentcle.GetComponent<WBCTentecle>();
            newTentccleScript.scare(target);
        }
    }

    private Transform generateTentecle(Transform target)
    {
        // new tentecle

        this.createdTentcles.Add(target.gameObject.GetInstanceID());
        // The target's id is recorded before cloning, so a second trigger or scare for the same
        // object is ignored.
        Transform newTentcle = (Transform)Instantiate(this.tentecleTrans, this.tentecleTrans.position, this.tentecleTrans.rotation);
        newTentcle.parent = this.transform;
        print("new tenc " + newTentcle);
        return newTentcle;
    }

    public void removeSpermID(int id)
    {
        this.createdTentcles.Remove(id);
    }
}
