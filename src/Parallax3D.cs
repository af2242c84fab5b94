using UnityEngine;
using System.Collections.Generic;

public class Parallax3D : MonoBehaviour {
	
	[System.Serializable]
	public class InternalTransformData
	{
		// internal variables that are used to store transform data
		public Transform transform;
		// the Z transform Distance
		public float zDistance;
		// the mirrored stored transform in the scene
		private Transform MirrorTransform;
		public bool inversed = false;
		public List<RandomTransform> randomTransforms;
		private int sortOrderValue;
		private int latestSortOrderValue;
		private int numberOfVisibileItems;
		public Bounds calculatedBounds;
		public Bounds mirroredCalculatedBounds;
		
		
		public int LatestSortOrderValue {
			get {
				return this.latestSortOrderValue;
			}
			set {
				this.latestSortOrderValue = value;
			}
		}
		
		public Transform Mirrored
		{
			get { return MirrorTransform;}
			// Setting the mirror puts it one layer width to the right. A layer with no renderer,
			// or with a zero-width one, gets its width and bounds summed from its children, and an
			// empty SpriteRenderer is added to both copies so later renderer.bounds calls work.
			set {
				MirrorTransform = value;
				//if width is zero , we have to go through the chileds and sum up all the bounds.
				
				// get total size
				float totalSize = 0f;
				if(this.transform.renderer != null)
				{
					totalSize = this.transform.renderer.bounds.size.x;
				}
				bool recalculate = false;
				Vector3 vec = Vector3.zero;
				if(this.transform.renderer == null || totalSize == 0f)
				{
					SpriteRenderer tRenderer = null;
					if(this.transform.renderer == null)
					{
						tRenderer = this.transform.gameObject.AddComponent<SpriteRenderer>();
						// also add the renderere for the other mirrored guy
						this.Mirrored.gameObject.AddComponent<SpriteRenderer>();
					}
					else
					{
						tRenderer = this.transform.GetComponent<SpriteRenderer>();
					}
					
					calculatedBounds = new Bounds(transform.position, vec);
					for(int i=0; i < this.transform.childCount;i++)
					{
						
						totalSize += transform.GetChild(i).renderer.bounds.size.x;
						calculatedBounds.Encapsulate(this.transform.GetChild(i).renderer.bounds);
					}
					recalculate = true;
				}
				
				
				MirrorTransform.position = new Vector3(transform.position.x + totalSize, transform.position.y, zDistance);
				SpriteRenderer tempRenderer = this.transform.gameObject.GetComponent<SpriteRenderer>();
				if(tempRenderer != null)
				{
					// if the sotring layer start from this one aswell, good
					sortOrderValue = tempRenderer.sortingOrder;
					latestSortOrderValue = sortOrderValue;
				}
				
				if(recalculate)
				{
					mirroredCalculatedBounds = new Bounds(this.Mirrored.position, vec);
					// go through all the children and calculate the new bounding box
					for(int i=0; i < this.Mirrored.childCount;i++)
					{	
						mirroredCalculatedBounds.Encapsulate(this.Mirrored.GetChild(i).renderer.bounds);
					}	
				}
				// Both copies share a parent so they move together with the scene.
				Mirrored.parent = transform.parent;
			}
		}
		
		public void ShiftPositionWithXValue(float XValue)
		{
			float cameraDistance = transform.position.z - Camera.main.transform.position.z;
			float frustumWidth = Setup.calculateFrustumWidth(cameraDistance, Camera.main);	
			
			// test shift the main mirrored pair to 'X' position then re-position the rest based on x clamp and bounds
			transform.position =new Vector3(XValue - frustumWidth/4, transform.position.y, transform.position.z);
			// The original is on the left again.
			inversed = false;
			MirrorTransform.position = new Vector3(transform.position.x + CalculateTransformExtentBounds(), transform.position.y, zDistance);
			RecalculateBounds();
			RecalculateMirroredBounds();
		}
		
		public void RecalculateBounds()
		{
			Vector3 vec = Vector3.zero;
			// Starting the box at the renderer centre with zero size keeps that point inside the
			// result even if the children lie elsewhere.
			calculatedBounds = new Bounds(transform.renderer.bounds.center, vec);
			for(int i=0; i < this.transform.childCount;i++)
			{
				calculatedBounds.Encapsulate(this.transform.GetChild(i).renderer.bounds);
			}
		}
		
		public void RecalculateMirroredBounds()
		{
			Vector3 vec = Vector3.zero;
			mirroredCalculatedBounds = new Bounds(this.Mirrored.renderer.bounds.center, vec);
			for(int i=0; i < this.Mirrored.childCount;i++)
			{
				mirroredCalculatedBounds.Encapsulate(this.Mirrored.GetChild(i).renderer.bounds);
			}
		}
		
		// creates a mirrored copy of this transform
		public void SelfMirror()
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, zDistance);
			
			// Only the first call clones; the clone keeps the original's children.
			if(Mirrored == null)
			{
				// create instance
				Mirrored = (Transform)Object.Instantiate(transform);
			}
		}
		
		public void InitialzeParentValues()
		{
			// loop all of this containedTransforms and assign the parent values
			foreach(RandomTransform randomTransform in randomTransforms)
			{
				// Decorations that already have a parent are skipped, so repeated calls don't bump
				// the sort order again.
				if(randomTransform.Parent == null)
				{
					randomTransform.ZDistance = this.zDistance;
					randomTransform.Parent = this;
					// Each decoration takes the next sort order above the layer, so later entries
					// draw in front.
					randomTransform.SetSortingLayers();
				}
			}
		}
		
		public void Update()
		{
			for(int i=0; i < randomTransforms.Count; i++)
			{
				randomTransforms[i].Update();
			}
		}
		
		/// <summary>
		/// Reshuffles only when none of the decorations are visible, so nothing on screen jumps;
		/// returns whether they moved.
		/// </summary>
		public bool ShuffleAndReposition()
		{
			bool repos = false;
			// check if there's any valid level
			if(numberOfVisibileItems == 0)
			{
				repos = true;
				// this is the array to shuffle
				for(int t = 0 ; t < randomTransforms.Count; t++)
				{
					RandomTransform tempTRansform = randomTransforms[t];
					// Fisher-Yates swap over the remaining range; LayerIndex is 1-based and
					// records each entry's new slot.
					int randomIndex = UnityEngine.Random.Range(t, randomTransforms.Count);
					randomTransforms[t] = randomTransforms[randomIndex];
					randomTransforms[t].LayerIndex = t+1;
					randomTransforms[randomIndex] = tempTRansform;
					randomTransforms[randomIndex].LayerIndex = randomIndex+1;
				}
			}
			if(repos)
			{
				// first reposition
				Reposition();
			}
			return repos;
		}
		
		public void Reposition()
		{
			for(int i=0; i < randomTransforms.Count; i++)
			{
				randomTransforms[i].ChangeLayerPosition();
			}
		}
		
		public void IncrementVisible()
		{
			// The count is capped at the list size and floored at zero, so duplicate notifications
			// can't push it out of range.
			if( numberOfVisibileItems < randomTransforms.Count)
			{
				numberOfVisibileItems++;
			}
		}
		
		public void DecrementVisible()
		{
			if(numberOfVisibileItems > 0)
			{
				numberOfVisibileItems--;
			}
		}
		
		public float GetRandDistanceValue(RandomTransform otherTransform)
		{
			// go through the other values and calculate the random value
			float totalRand = 0f;
			RandomTransform tempTransform = null;
			for(int i =0; i < randomTransforms.Count; i++)
			{
				tempTransform = randomTransforms[i];
				if(tempTransform != otherTransform)
				{
					if(tempTransform.LayerIndex < otherTransform.LayerIndex)
					{
						totalRand += UnityEngine.Random.Range(
							randomTransforms[i].transform.renderer.bounds.size.x, 
							   randomTransforms[i].transform.renderer.bounds.size.x * 1.5f);
					}
				}
			}
			
			return totalRand;
		}
		
		private float CalculateTransformExtentBounds()
		{
			float currentExtent = 0f;
			if(this.transform.renderer != null)
			{
				currentExtent = this.transform.renderer.bounds.size.x;
			}
			
			if(this.transform.renderer == null || currentExtent == 0f)
			{
				// calculate the childrens bounds
				for(int i=0; i < this.transform.childCount;i++)
				{
					currentExtent += transform.GetChild(i).renderer.bounds.size.x;
				}
			}
			
			return currentExtent;
		}
	}
	
	public List<InternalTransformData> transformationArray = new List<InternalTransformData>();
	
	// if the renderere is set to visible, directly applying the alogirthm causes the renderers to appear
	// at a point before appearing on center of the screen. This is the variable to annotate such an event
	// it will go away after the first layer loop polls
	private bool initialShuffle = true;
	
	private Camera mainCamera;
	
	/// <summary>
	/// Shared by every RandomTransform and refreshed once per frame in Update before any of them
	/// test against it.
	/// </summary>
	static Plane[] planes;
	
	/// <summary>
	/// Static, so while waiting, every Parallax3D instance skips wrapping until one of its layers
	/// is seen.
	/// </summary>
	private static bool firstTime = true;
	
	[System.Serializable]
	public class RandomTransform
	{
		// the main camera
		private Camera mainCamera;
		// parent
		private InternalTransformData parent;
		public Transform transform;
		private float containedZDistance;
		private bool visiblityOldValue =	false;
		private bool currentlyVisible = false;
		private int currentLayerIndex = 1;
		
		public void Update()
		{
			// if our parent null, exit
			if(this.Parent == null)
			{
				return;
			}
			
			bool currentVisibility = false;
			// A renderer is required here; a decoration without one would throw.
			if(GeometryUtility.TestPlanesAABB(Parallax3D.planes, transform.renderer.bounds))
			{
				currentVisibility = true;
			}
			
			CheckAndChangeVisibility(currentVisibility);
		}
		
		public Camera GetMainCamera()
		{
			// check if we have a valid main camera and if not setup our own
			if(mainCamera == null)
			{
				mainCamera = Camera.main;
			}
			
			return mainCamera;
		}
		
		private void OnBecomeVisibleLayer()
		{
		}
		
		private void OnBecomeInvisibleLayer()
		{
			// set our state to be shuffled on tbe etxt visible state
			parent.ShuffleAndReposition();
		}
		
		public void ChangeLayerPosition()
		{
			// when reference lost -- reassign, meaning when we click a new scene!
			if(mainCamera == null || transform == null)
			{
				mainCamera = Camera.main;
			}
			
			float zDistance =  transform.position.z - mainCamera.transform.position.z;
			float frustumWidth = calculateFrustumValues( zDistance);	
			// get the computed values happily
			float randomDistances = parent.GetRandDistanceValue(this);
			// call the transform
			transform.position = new Vector3(mainCamera.transform.position.x + randomDistances + (frustumWidth), 
				transform.position.y, 
				containedZDistance);
		}
		
		private void CheckAndChangeVisibility(bool visible)
		{
			// if changed, call the events
			if(visiblityOldValue != visible)
			{
				// we have seen the change declared
				if(visible)
				{
					parent.IncrementVisible();
					OnBecomeVisibleLayer();
				}
				else
				{
					parent.DecrementVisible();
					OnBecomeInvisibleLayer();
				}
			}
			
			visiblityOldValue = visible;
		}
		
		public void SetSortingLayers()
		{
			// pass the sorting layers from the parent
			SpriteRenderer parentRenderer = parent.transform.gameObject.GetComponent<SpriteRenderer>();
			if(parentRenderer != null && transform.gameObject.GetComponent<SpriteRenderer>() != null)
			{
				SpriteRenderer sr = transform.gameObject.GetComponent<SpriteRenderer>();
				sr.sortingLayerID = parentRenderer.sortingLayerID;
				sr.sortingOrder = parent.LatestSortOrderValue + 1;
				parent.LatestSortOrderValue++;
				
				// go through the childs
				SpriteRenderer child;
				if(transform.childCount > 0)
				{
					for(int i=0 ; i < transform.childCount; i++)
					{
						child = transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>();
						if(child != null)
						{
							child.sortingOrder = sr.sortingOrder;
							child.sortingLayerID = sr.sortingLayerID;
						}
					}
				}
			}
			
		}
		
		// math time
		private float calculateFrustumValues(float distance)
		{
			// Full frustum height at that distance, times aspect gives the width; e.g. 60° FOV at
			// 10 units gives about 11.55 high and 20.5 wide at 16:9.
			float frustumHeight = 2.0f * distance * Mathf.Tan(GetMainCamera().fieldOfView * 0.5f * Mathf.Deg2Rad);     
  		 	return frustumHeight * GetMainCamera().aspect;
		}
		
		public InternalTransformData Parent {
			get {
				return this.parent;
			}
			set {
				this.parent = value;
				// if parent exists set the transform parent of this class to it
				if(parent.transform != null)
				{
					// Attaches to the layer's parent rather than the layer, so the decoration is
					// not moved when the layer and its mirror leapfrog.
					transform.parent = parent.transform.parent;
				}
			}
		}
		
		public float ZDistance {
			get {
				return this.containedZDistance;
			}
			set {
				this.containedZDistance = value;
			}
		}
		
		public int LayerIndex {
			get {
				return this.currentLayerIndex;
			}
			set {
				this.currentLayerIndex = value;
			}
		}
	}
	
	// on awake, read the variables setup an array of transforms
	void Awake()
	{
		mainCamera = Camera.main;
		// apply to all instancing
		firstTime = true;
		initialShuffle = true;
		
		foreach(InternalTransformData tData in transformationArray)
		{
			// precreate
			tData.SelfMirror();
			tData.InitialzeParentValues();
		}
		
		// Subscribed here and removed in OnDestroy so a destroyed object isn't called on
		// save-point loads.
		LevelManager.Instance.CurrentLevel.OnSavePointLoaded += applySavePointDetails;
	}
	
	public void applySavePointDetails(SavePointModel pointModel, bool delayed)
	{
		foreach(InternalTransformData tData in transformationArray)
		{
			tData.ShiftPositionWithXValue(pointModel.position.X );
		}
	}
	
	void OnDestroy()
	{
		LevelManager.Instance.CurrentLevel.OnSavePointLoaded -= applySavePointDetails;	
	}

	// on update refresh the plane angles
	void Update()
	{
		// recalculate the plane angles
		planes = GeometryUtility.CalculateFrustumPlanes(mainCamera);
		// check if first time, if so loop until one becomes visible and turn off firstTime variable
		if(firstTime)
		{
			// go through all subscribed transforms and check if it's visible on first time in a while loop.
			InternalTransformData tranData = null;
			for(int i=0; i <transformationArray.Count; i++)
			{
				tranData = transformationArray[i];
				// Until some layer is visible (its renderer, or the bounds of the child sprites it is
				// built from) nothing wraps, so layers aren't swapped before they first show on screen.
				if(tranData.transform.renderer.isVisible || (tranData.calculatedBounds.size.x != 0f && GeometryUtility.TestPlanesAABB(planes, tranData.calculatedBounds)))
				{
					firstTime = false;
				}
			}
			return;
		}
		// go through all stored transforms and do the z trick
		InternalTransformData transformData = null;
		for(int i=0; i <transformationArray.Count; i++)
		{
			transformData = transformationArray[i];
			if(transformData.inversed)
			{
				// download the bounds component and see if it's visible
			Bounds currentBounds = transformData.Mirrored.renderer.bounds;
				// Child-based bounds are preferred when present, as the copy's own renderer may be
				// empty.
				if(transformData.mirroredCalculatedBounds.size.x != 0f)
				{
					currentBounds = transformData.mirroredCalculatedBounds;
				}
			// When the mirror has left view, the original is the one on screen and the mirror
			// jumps to its right edge.
			if(!GeometryUtility.TestPlanesAABB(planes, currentBounds))
				{
					//just swap
					transformData.inversed = !transformData.inversed;
					// revert back
					float totalExtents = 0f;
					if(transformData.transform.renderer.bounds.size.x == 0f)
					{
						totalExtents = transformData.calculatedBounds.extents.x * 2;
					}
					else
					{						
						totalExtents = transformData.transform.renderer.bounds.extents.x * 2;
					}
					transformData.Mirrored.position = new Vector3(transformData.transform.position.x + totalExtents, 
					                                               transformData.transform.position.y, 
					                                               transformData.zDistance);
					// refresh
					if(transformData.transform.renderer.bounds.size.x == 0f)
					{
						transformData.RecalculateMirroredBounds();
					}
				}
			}
			else
			{
					Bounds currentBounds = transformData.transform.renderer.bounds;
				if(transformData.calculatedBounds.size.x != 0f)
				{
					currentBounds = transformData.calculatedBounds;
				}
				// When the original leaves view, it jumps to the right of the mirror, so the pair
				// always continues rightward.
				if(!GeometryUtility.TestPlanesAABB(planes, currentBounds))
				{
					if(!firstTime)
					{
						//just swap
						transformData.inversed = !transformData.inversed;
						// this is shounldnt be shown outside of the container unless the container is small.
					
						// redefine positioning to accomodate for multiple children parent objects
						// size value calculations
						float totalExtents = 0f;
						if(transformData.Mirrored.renderer.bounds.size.x == 0f)
						{
							totalExtents = transformData.mirroredCalculatedBounds.extents.x * 2;
						}
						else
						{
							totalExtents = transformData.Mirrored.renderer.bounds.extents.x * 2;
						}
						transformData.transform.position = new Vector3(transformData.Mirrored.position.x + totalExtents, 
						                                               transformData.Mirrored.position.y, 
						                                               transformData.zDistance);
						
					//recalc
						if(transformData.Mirrored.renderer.bounds.size.x == 0f)
						{
							// Recalculated only for child-based layers; a single-sprite renderer
							// already reports its new bounds.
							transformData.RecalculateBounds();
						}
					}
				}
			}
			// update the container data first
			transformData.Update();
		}
	}
}
