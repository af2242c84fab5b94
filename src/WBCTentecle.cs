/*
 * Tentacle cloned by WBCbase for one target. catchSperm or scare store the target and set the
 * animator flags. Each frame the tentacle turns to face the target. Once setDistanceFromSperm has
 * recorded a starting distance, its y scale follows the ratio of the current distance to that
 * start. didCatch destroys an NPC target and frees its id in the parent, or kills the player and
 * shows the lose dialog a second later. reset collapses the tentacle and destroys it after one
 * second.
 */
using UnityEngine;
using System.Collections;

public class WBCTentecle : MonoBehaviour {

    private Animator animator;
    private Vector3 target;
    private Vector3 norTar;
    private float angle;
    private Quaternion rotation;
    public Transform targetTransform;

    private float distanceFromSperm;
    private float newDistanceFromSperm;
    private float newScale = 1.0f;
    private bool updateScale = false;
    private WBCbase parentWBC;
    private bool isPlayer = false;
	// Use this for initialization
	void Awake () {
        this.animator = this.GetComponent<Animator>();
      
	}

    void Start()
    {
        // The parent must carry a WBCbase; generateTentecle parents each clone under one.
        this.parentWBC = this.transform.parent.GetComponent<WBCbase>();
    }
	
	// Update is called once per frame
	void Update () {
        if (this.targetTransform != null)
        {
            this.target = this.targetTransform.position;
        }
        else
        {
            return;
        }

        this.norTar = (this.target - this.transform.position).normalized;
        this.angle = Mathf.Atan2(this.norTar.y, this.norTar.x) *  Mathf.Rad2Deg;
        this.rotation = new Quaternion();
        this.rotation.eulerAngles = new Vector3(0, 0, (this.angle - 90));
        this.transform.rotation = this.rotation;


        if (this.updateScale)
        {
            this.newDistanceFromSperm = Vector3.Distance(this.targetTransform.position, this.transform.position);
            // Example: started 4 units away and now 2 gives a y scale of 0.5. If the target moves
            // out to 6, the ratio is 1.5, so SpermInRange is cleared and the scale is left as it
            // was.
            this.newScale = newDistanceFromSperm / this.distanceFromSperm;
            if (this.newScale > 1f)
            {
                this.animator.SetBool("SpermInRange", false);
            }
            else
            {
                this.transform.localScale = new Vector3(1, this.newScale, 1);
            }
            
        }
	}

    IEnumerator didCatch()
    {
        print("didCatch ---------");
        this.animator.SetBool("SpermInRange", false);

        if (!this.isPlayer)
        {
            // Destroy takes effect at the end of the frame, so the target's id can still be read
            // on the next line.
            Destroy(this.targetTransform.gameObject);
            this.parentWBC.removeSpermID(this.targetTransform.gameObject.GetInstanceID());
        }

        if (this.isPlayer)
        {
            // The player is killed at once; the coroutine waits one second before showing the lose
            // dialog.
            PlayerManager.Instance.KillImediate(Level.LosingReasonEnum.Tentacle);
            yield return new WaitForSeconds(1f);
            PlayerManager.Instance.ShowLoseDialogAndDestroy();
         }

        
    }

    private void reset()
    {
        print("reset - shoouldExpand = false");
        this.animator.SetBool("ShouldExpand", false);
        
        // Scale and updateScale are reset before the delayed destroy, so no further stretching
        // happens in the final second.
        this.transform.localScale = Vector3.one;
        this.updateScale = false;
        Destroy(this.gameObject, 1.0f);
    }

    public void catchSperm(Transform spermToCatch)
    {
        if (spermToCatch.CompareTag(GameConstants.PLAYER_OBJ_TAG))
        {
            this.isPlayer = true;
        }

        // Catching needs a renderer on the target, while scare does not. isPlayer is set before
        // this check either way.
        if (spermToCatch.renderer != null)
        {
            this.targetTransform = spermToCatch;
            this.animator.SetBool("ShouldExpand", true);
            this.animator.SetBool("SpermInRange", true);
        }
    }

    public void scare(Transform spermToScare)
    {
        if (spermToScare.CompareTag(GameConstants.PLAYER_OBJ_TAG))
        {
            this.isPlayer = true;
        }

        this.targetTransform = spermToScare;
        this.animator.SetBool("ShouldExpand", true);
    }

    void setDistanceFromSperm()
    {
        if (this.targetTransform == null)
        {
            return;
        }
        if (this.transform != null)
        {
            // Baseline for the scale ratio. updateScale turns on only after it is recorded, so
            // Update never divides by the unset zero distance.
            this.distanceFromSperm = Vector3.Distance(this.targetTransform.position, this.transform.position);
            this.updateScale = true;
        }
    }
}
