/*
 * Streams the child pieces of a terrain root on and off as the player moves right. Awake collects
 * the root's direct children, skipping filler and acid wall branches, hides them all, sorts them
 * by x and shows the first batch of up to 14. Update hides shown pieces that are at least one view
 * width from the player and behind them on x, and each time the player moves that width right it
 * advances indexValue and shows the next batch. Hiding deactivates the whole object or toggles
 * only its cached collider, depending on selectedHandleType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerrainCullFacility : MonoBehaviour {
	public enum CheckTypes{
		
		FrustumPure = 1,
		ObjectDistance=2
	}
	
	public enum HandleTypes{

		PhysicsEnableCheck= 1,
		WholeEnableCheck=2
	}

	public CheckTypes selectedType = CheckTypes.ObjectDistance;
	public HandleTypes selectedHandleType = HandleTypes.WholeEnableCheck;
	
	private Camera m_CashedCamera;
	private Transform m_CashedTransform;
	
	private float calculatedFrustumValue;
	private float distanceTraveled;
	private float playerDistanceFromCamera;
	
	private float distanceThreashold =10;

	private Vector3 oldPosition;

	private static int ccc = 0;

	private Transform child;
	private Collider2D collider;
	
	/// <summary>
	/// Maps instance IDs to descendant 2D colliders; read only when selectedHandleType is
	/// PhysicsEnableCheck.
	/// </summary>
	private Dictionary<int, Collider2D> collidersCache = new Dictionary<int, Collider2D>();

	//helpers
	
	private int indexValue=0;
	
	private List<Transform> sortedTransforms = new List<Transform >();
	private List<Transform> toLoopOverTransforms = new List<Transform >();
	private List<Transform> toDisableTransforms = new List<Transform >();
	
	private bool finished;
	
	private int maxAdditionValue = 14;
		
	private void Awake () {
		m_CashedCamera = Camera.main;
		m_CashedTransform = transform;
		if(PlayerManager.Instance.GetPlayer() != null){
			oldPosition= PlayerManager.Instance.GetPlayer().position;
			// The player-to-camera z distance is the depth at which the visible width is measured;
			// without a player, z 0 is used.
			playerDistanceFromCamera = PlayerManager.Instance.GetPlayer().position.z-m_CashedCamera.transform.position.z;
		}else{
			
			oldPosition= Vector3.zero ;
			playerDistanceFromCamera = oldPosition.z-m_CashedCamera.transform.position.z;
		}
		
		calculatedFrustumValue = calculateFrustumValues(playerDistanceFromCamera);
		cacheColliders(m_CashedTransform);
		AddAndSortChildren(transform);
		sortedTransforms.Sort(new InternalDistanceComparator());
		
		// With fewer than 14 pieces the batch size shrinks to the piece count.
		if(sortedTransforms.Count<maxAdditionValue)
		{
			maxAdditionValue = sortedTransforms.Count;
		}
		ShowNextBatch();
	}
	
	
	/// <summary>
	/// Orders by x alone; equal x or a null transform compares as equal, so pieces sharing an x
	/// have no fixed order after sorting.
	/// </summary>
	private class InternalDistanceComparator : Comparer<Transform>
	{
	    public InternalDistanceComparator()
		{
	    }
	
	    public override int Compare(Transform a, Transform b)
	    {
	        if (a == null || b == null) return 0;
	        if (a.position.x == b.position.x) return 0;
			if (a.position.x > b.position.x) return 1;
			if (a.position.x < b.position.x) return -1;
			return 0;
	    }
	}
	
	public void ShowNextBatch()
	{
		if(finished)
		{
			return;
		}
		
		// A batch reaching the list end is trimmed to the remaining pieces and marks the stream
		// finished; e.g. 30 pieces, index 28, size 14 shows only pieces 28 and 29.
		if(indexValue+maxAdditionValue >= sortedTransforms.Count)
		{
			finished =true;
			maxAdditionValue = sortedTransforms.Count-indexValue;
		}
		for(int a=0;a<maxAdditionValue;a++)
		{
			ActivateDeactivate(true,sortedTransforms[a+indexValue]);
			toLoopOverTransforms.Add(sortedTransforms[a+indexValue]);
		}
	}
	
	/// <summary>
	/// Filler groups and anything named with AcidWall are skipped together with their subtrees, so
	/// this component never hides or streams them.
	/// </summary>
	private void AddAndSortChildren(Transform transformToCheckWith){
		if(transformToCheckWith.name == "R_Fillers" || transformToCheckWith.name == "F_Fillers" || transformToCheckWith.name == "C_Fillers" || transformToCheckWith.name.Contains("AcidWall") ){ 
			return;
		}
		
		if(transformToCheckWith != m_CashedTransform && transformToCheckWith.parent == m_CashedTransform){
			sortedTransforms.Add(transformToCheckWith);
			// Every collected piece starts hidden; only batches from ShowNextBatch bring pieces
			// back.
			ActivateDeactivate(false,transformToCheckWith);
		}
		
		for (int a = 0; a < transformToCheckWith.childCount; a ++) {
			child = transformToCheckWith.GetChild(a);
			AddAndSortChildren(child);
		}		
	}
	
	private void cacheColliders(Transform transformToCahe){
		Collider2D collider =null;
		Transform transformItem=null;
		for (int a = 0; a < transformToCahe.childCount; a ++) {
			transformItem = transformToCahe.GetChild(a);
			// Acid walls are skipped with their descendants, but filler groups are still cached.
			if(transformItem.name.Contains("AcidWall") ){ 
				continue;
			}
			collider = transformItem.collider2D;
			if(collider != null){
				collidersCache.Add(transformItem.GetInstanceID(),collider);
			}	
			if(transformItem.childCount > 0){
				cacheColliders(transformItem);
			}
		}
	}
	
	private void Start () {
		if(selectedType == CheckTypes.ObjectDistance){
		}
	}

	private void OnLevelWasLoaded (int level) {
		
		if(selectedType == CheckTypes.ObjectDistance){
		}
	}


	private void Update () {	
		if(PlayerManager.Instance.GetPlayer() == null){
			return;
		}				
		
		if(toLoopOverTransforms.Count>0)
		{
			for(int a=0;a<toLoopOverTransforms.Count;a++)
			{
				float currentDistance = Mathf.Abs(Vector3.Distance(toLoopOverTransforms[a].position,PlayerManager.Instance.GetPlayer().position));

				// A piece is hidden only when it is both far enough away and left of the player,
				// so pieces ahead stay active at any distance.
				if(currentDistance >= calculatedFrustumValue){
					if(PlayerManager.Instance.GetPlayer().position.x > toLoopOverTransforms[a].position.x)
					{
						ActivateDeactivate(false,toLoopOverTransforms[a]);
						toLoopOverTransforms.Remove(toLoopOverTransforms[a]);
					}
				}
			}
		}
		
		if(selectedType == CheckTypes.ObjectDistance){
			// distanceTraveled is x progress since the last batch; it is measured in one frame and
			// acted on in a later one.
			if(distanceTraveled>=(calculatedFrustumValue)){
				distanceTraveled=0;
				oldPosition = PlayerManager.Instance.GetPlayer().position;				
				
				//find new indices
				if(sortedTransforms.Count<(maxAdditionValue+indexValue))
				{
					maxAdditionValue = sortedTransforms.Count%indexValue-1;
				}
				// Advancing by the batch size moves the window past the pieces just shown, e.g. 0,
				// 14, 28 with the default size.
				indexValue +=maxAdditionValue;
				ShowNextBatch(); 
								
			}else{
				distanceTraveled = PlayerManager.Instance.GetPlayer().position.x-oldPosition.x;
			}
		}
	}	
	
	private void ActivateDeactivate(bool activate,Transform transformToChange){
		if(activate){
			if(selectedHandleType == HandleTypes.WholeEnableCheck){
				if(!transformToChange.gameObject.activeSelf){
					transformToChange.gameObject.SetActive(true);	
				}				
			}else{
				// For pieces without a cached collider, TryGetValue leaves the shared field null
				// and the check skips them.
				collidersCache.TryGetValue(transformToChange.GetInstanceID(),out collider);
				if(collider != null && !collider.enabled){
					collider.enabled = true;
				}
			}
		}else{
			if(selectedHandleType == HandleTypes.WholeEnableCheck){
				if(transformToChange.gameObject.activeSelf){
					transformToChange.gameObject.SetActive(false);	
				}
			}else{
				collidersCache.TryGetValue(transformToChange.GetInstanceID(),out collider);
				if(collider != null && collider.enabled){
					collider.enabled = false;
				}
			}

		}
	}
	
	/// <summary>
	/// Width of the camera view at depth d: height is 2·d·tan(fov/2) and width is height times
	/// aspect; d 10, fov 60 and aspect 16:9 give about 11.55 high and 20.5 wide.
	/// </summary>
	private float calculateFrustumValues(float distance){

		float frustumHight = 2.0f * distance * Mathf.Tan(m_CashedCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);			
		
		return frustumHight * m_CashedCamera.aspect;		
	}
}
