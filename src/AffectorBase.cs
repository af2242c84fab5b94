/*
 * Base behaviour for pickups that act on a player or NPC once touched. A collision from a player
 * or NPC tag, or a trigger entry by a player, disables this object's 2D collider, records the
 * touching transform and calls handleCollision, which runs the OnEffectStart hook and raises
 * OnAffectorStart. Update then counts time while the affector is taken; once it passes duration,
 * handleEffectTimePassed runs EffectTimeFinished and raises OnAffectorEnd. Subclasses plug in
 * through DoAwakeInitialization, ExtraUpdate and the effect methods.
 */
using UnityEngine;

public class AffectorBase : MonoBehaviour
{
	//events 
	public delegate void affectorStartDelegate(Transform affectedByTransform);
	public delegate void affectorEndDelegate(Transform affectedByTransform);
	public event affectorStartDelegate OnAffectorStart;
	public event affectorEndDelegate OnAffectorEnd;
	
	public float duration=1;
	
	protected bool affectorActive=true;
	
	protected bool affectorTaken = false;

	private bool timeBaseAffector = true;
	
	private float timePassed;
	
	protected Transform affectedTransform;
	
	protected Transform m_CashedTransform;
	
	private void Awake()
	{
		m_CashedTransform = transform;
		DoAwakeInitialization();
	}
	
	public virtual void DoAwakeInitialization() {
		timePassed = 0;
	}
	
	private void InstallCollider()
	{
		BoxCollider2D collider = transform.gameObject.GetComponent<BoxCollider2D>();
		
		if(collider == null) {
			collider = transform.gameObject.AddComponent<BoxCollider2D>();
			collider.isTrigger = true;
		}
	}
	
	private void Start()
	{
	
	}

	private void Update()
	{
		// Timing runs only after a hit sets affectorTaken; clearing it before the end callback
		// stops the end path from firing again next frame, e.g. with duration 1 the end fires on
		// the first frame after one second.
		if(affectorTaken && timeBaseAffector){
			if(timePassed <= duration)
	        {
	            timePassed += Time.deltaTime;
	        }
	        else
	        {
				if(affectorActive)
				{
		        	affectorTaken = false;
					handleEffectTimePassed();
				}
	        }
		}
		ExtraUpdate();
	}
	
	public virtual void ExtraUpdate(){
		
	}
	
	public virtual void EffectTimeFinished(){
		affectorActive=false;
		OnEffectEnd(affectedTransform);
	}
	
	public virtual void OnEffectStart(Transform affectedByTransform)
	{
	}
	
	public virtual void OnEffectEnd(Transform affectedByTransform)
	{
	}
	
	public virtual void hide()
	{
		renderer.enabled = false;
	}
	
	#region coillision Virus Handler
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.transform.CompareTag(GameConstants.PLAYER_OBJ_TAG)
		|| coll.transform.CompareTag(GameConstants.NPC_OBJ_TAG))
		{	
			// Disabling the collider keeps a second contact from restarting the effect or
			// replacing affectedTransform.
			transform.collider2D.enabled =false;
			affectorTaken =true;
			affectedTransform = coll.transform.transform;
			handleCollision();
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag(GameConstants.PLAYER_OBJ_TAG))
		{	
			transform.collider2D.enabled =false;
			affectorTaken =true;
			affectedTransform = other.transform;
			handleCollision();
		}
	} 
	
	protected virtual void handleCollision()
	{
		OnEffectStart(affectedTransform);
		if(OnAffectorStart != null)
		{
			OnAffectorStart(affectedTransform);
		}
	}
	
	protected virtual void handleEffectTimePassed(){
		EffectTimeFinished();
		if(OnAffectorEnd != null)
		{
			OnAffectorEnd(affectedTransform);
		}
	}
	
	
	#endregion
}
