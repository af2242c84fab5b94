/*
 * Spawns acid drops below itself on request and pauses its animation between production cycles.
 * When production finishes, the animator is frozen; Update counts down three seconds, then
 * restores the saved speed.
 */
using UnityEngine;

public class AcidDropGenerator:MonoBehaviour
{
	private const float ReactivationTimeValue = 3f;
	private float ReactivationTime = ReactivationTimeValue;

	public GameObject acidDropPrefab;


	float animationSpeed;
	Animator animator;

	private bool ProducingAcidPool = true;

	void Awake()
	{
		animator = transform.GetComponent<Animator>();
		// Saved so the original speed can be restored after the pause sets it to zero.
		animationSpeed = animator.speed;

	}
	
	void Start()
	{

	}

	void Update()
	{
		if(ProducingAcidPool)
		{
			animator.speed = animationSpeed;
		}
		else
		{
			// Runs only while paused; reset to 3 so every pause lasts about three seconds.
			ReactivationTime = ReactivationTime - Time.deltaTime;
			if(ReactivationTime <= 0)
			{
				ReactivationTime = ReactivationTimeValue;
				ProducingAcidPool = true;
			}
		}
	}
	
	public void GenerateAcidDrop()
	{
		if(acidDropPrefab != null)
		{
			// The drop appears 1.2 units below this object so it starts clear of it.
			GameObject drop = Instantiate(acidDropPrefab, new Vector3(transform.position.x, transform.position.y - 1.2f, transform.position.z), Quaternion.identity) as GameObject;
		}
	}

	public void AcidPoolProductionFinishedEvent()
	{
		// Speed 0 freezes the animation until Update's countdown sets ProducingAcidPool back to
		// true.
		animator.speed = 0;
		ProducingAcidPool = false;
	}
}
