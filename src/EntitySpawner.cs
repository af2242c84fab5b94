/*
 * Spawns racers from the entities prefab list after the player first enters its trigger circle.
 * Once triggered, Spawn repeats every spawnTime seconds after spawnDelay, instantiating prefabs in
 * list order, giving each MoveableEntity a random intelligence, registering it with RaceManager
 * and tracking it in itemsSpawned until its destroyed event removes it. No more racers appear once
 * maxEntitiesToSpawn reaches zero or the prefab list runs out. LateUpdate rebuilds the on-screen
 * subset each frame, and two properties expose both lists.
 */
#pragma warning disable 169
using System;
using System.Collections.Generic;
using UnityEngine;

public class EntitySpawner : MonoBehaviour {
	
	public GameObject[] entities;
	public GUIText m_CashedGuiText;
	
	public float spawnTime = 5; 
	public float spawnDelay = 3; 
	
	public int maxEntitiesToSpawn = 5;
	public int IntelligenceFactor  = 1;
	
	public  bool keepEntitiesPhysics;
	
	
	private bool Triggered = false;
	
	private int currentIndex = 0;
	
	List<Transform> indicatorItems = new List<Transform>();
	
	List<Transform> itemsSpawned = new List<Transform>();
	
	List<Transform> visibleRacers = new List<Transform>();
	
	int seedValue = 1;
	
	private Transform toRenderItem;
	private Transform itemToDraw;
	private Transform player;
	
	private Transform IIPanel;
	public GameObject NGUIIN;
	
	private Camera mainCamera;
	
	private float halfScreenWidth;
	private float halfScreenHeight;
	
	private float minIntelligence;
	private float maxIntelligence;
	
	void Awake()
	{
		InstallCollider();
		minIntelligence = 1;
		// The random intelligence range runs from 1 to IntelligenceFactor capped at 10; factor 4
		// gives values from 1 to 4, and factor 20 gives 1 to 10.
		maxIntelligence = IntelligenceFactor;
		if(maxIntelligence > 10)
		{
			maxIntelligence = 10;
		}
		halfScreenWidth = Screen.width/2f;
		halfScreenHeight = Screen.height/2f;
		mainCamera = Camera.main;
		IIPanel= GameObject.Find("IIPanel").transform;
	}
	
	void Start () {
	}
	
	void LateUpdate()
	{
		
		// Cleared first so racers that left the view drop out; a racer counts as visible when its
		// renderer bounds meet the camera planes from Setup.
		visibleRacers.Clear();
		
		for(int a=0;a<itemsSpawned.Count;a++)
		{
			if(GeometryUtility.TestPlanesAABB(Setup.GetCameraPlanes, itemsSpawned[a].renderer.bounds))
				{
				if(!visibleRacers.Contains(itemsSpawned[a]))
				{
					visibleRacers.Add(itemsSpawned[a]);
				}
			}
		}
	}
	
	void InstallCollider()
	{
		CircleCollider2D collider = transform.gameObject.GetComponent<CircleCollider2D>();
		
		if(collider == null) {
			collider = transform.gameObject.AddComponent<CircleCollider2D>();
			collider.isTrigger = true;
			// A trigger circle of radius 5 is added only when none exists, so an existing collider
			// keeps its own size and trigger setting.
			collider.radius =5;
		}
	}
	
	void Spawn()
	{
		// After every prefab has been used, later repeating calls return without spawning, even if
		// maxEntitiesToSpawn is still above zero.
		if(currentIndex ==entities.Length)
		{
			return ;
		}
		
		// i'm keeping the z axis static to prevent the need of 3d mods
		GameObject spawnedRacer = Instantiate(entities[currentIndex], 
												transform.position + new Vector3(-seedValue,seedValue,0),  
												Quaternion.Euler (0, 0, 0)) as GameObject;
		
		// The offset grows per spawn, so the first racer lands at (-1, 1) from the spawner and the
		// second at (-2, 2).
		seedValue ++;
		
		MoveableEntity moveableEntity = spawnedRacer.GetComponent<MoveableEntity>();
		
		if(moveableEntity != null)
		{
			moveableEntity.IntelligenceFactor = UnityEngine.Random.Range(minIntelligence,maxIntelligence);
			moveableEntity.OnEntityDestroyedEvent += EntityRemoved;
			if(!keepEntitiesPhysics)
			{
				moveableEntity.DisableCollisionWithFloorAndRood();
			}
		}
		
		itemsSpawned.Add(spawnedRacer.transform);
		
		currentIndex ++ ;
		maxEntitiesToSpawn--;
		
		RaceManager.Instance.RegisterRacer(spawnedRacer.transform);

		// A starting count of zero or less never reaches exactly zero here, so then only the end
		// of the prefab list ends spawning.
		if(maxEntitiesToSpawn ==0)
		{
			StopSpawn();
		}
	}
	
	void EntityRemoved(Transform transform)
	{
		if(itemsSpawned.Count==0)
		{
			return;
		}
		itemsSpawned.Remove(transform);
	}
	
	public void EnableRacersCollisions()
	{
		for(int a=0;a<itemsSpawned.Count;a++)
		{
			itemsSpawned[a].GetComponent<MoveableEntity>().EnableCollisionWithFloorAndRood();
		}
	}
	
	
	void StopSpawn()
	{
		CancelInvoke();
	}
	
	
	void OnTriggerEnter2D (Collider2D other) {
		// Triggered makes this one-shot: later player entries start no second repeating spawn.
		if( other.CompareTag(GameConstants.PLAYER_OBJ_TAG) && !Triggered){
			InvokeRepeating ("Spawn",spawnDelay, spawnTime);
			Triggered = true;
		}
	}
	
	
	void OnDestroy()
	{
		toRenderItem = null;
		itemToDraw= null;
		player = null;
		LevelManager.Instance.ClearSpawnPoints();
	}
	
	
	/// <summary>
	/// Places an edge arrow for each off-screen racer; indicatorItems is indexed in step with
	/// itemsSpawned, so it must hold at least as many entries.
	/// </summary>
	void RenderRacerIndicatorsAngleMethod(){
		
		int index = 0;
		
		if(player == null)
		{
			player = PlayerManager.Instance.GetPlayer();
		}
		
		NGUIDisplayBounds.CalculateSize();
		
		float width= NGUIDisplayBounds.width;
		
		float height = NGUIDisplayBounds.height;
		
		Vector3 screenCenter = new Vector3(width,height,0)/2;
		
		for(int a=0;a< itemsSpawned.Count;a++)
		{	
			toRenderItem = itemsSpawned[a];
			itemToDraw = indicatorItems[index];
			index ++;
			
			Vector3 screenPosition = mainCamera.WorldToScreenPoint(toRenderItem.position);
			
			if(toRenderItem.renderer.isVisible)
			{
				itemToDraw.gameObject.SetActive(false);
				continue;
			}else
			{
				itemToDraw.gameObject.SetActive(true);
			}
			
			screenPosition -=screenCenter;
			
			// atan2 will return the angle in radians from the +x axis to the point given. 
			float angle =Mathf.Atan2(screenPosition.y,screenPosition.x);
		
			// Subtracting 90 degrees measures the angle from straight up, and this same angle
			// later rotates the arrow.
			angle -= 90*Mathf.Deg2Rad;
		
			float cos = Mathf.Cos(angle);
			float sin = -Mathf.Sin(angle);
		
			// m is the slope of the direction line; the point is clamped to the top or bottom
			// edge, then to a side edge if it lands past one. A target straight above the centre
			// gives angle 0, cos 1, sin 0, so the arrow sits at (0, half height) unrotated.
			float m = cos/sin;
		
			Vector3 screenBounds = screenCenter;
		
			if(cos >0)
			{
				screenPosition = new Vector3(screenBounds.y/m,screenBounds.y,0);
			}else
			{
				screenPosition = new Vector3(-screenBounds.y/m,-screenBounds.y,0);
			}
			screenBounds = screenCenter;
	
			if(screenPosition.x>screenBounds.x)
			{
				screenPosition = new Vector3(screenBounds.x,screenBounds.x*m,0);
			}else if(screenPosition.x<-screenBounds.x)
			{
				screenPosition = new Vector3(-screenBounds.x,-screenBounds.x*m,0);
			}
			
			itemToDraw.localPosition = screenPosition;
			
			
			itemToDraw.localRotation = Quaternion.Euler(0,0,angle*Mathf.Rad2Deg);
		}
	}
	
	/// <summary>
	/// Both properties return the live internal lists, so callers see later changes.
	/// </summary>
	public List<Transform> VisibleRacingSperms
	{
		get
		{
			return visibleRacers;
		}
	}
	
	public List<Transform> RacingSperms
	{
		get
		{
			return itemsSpawned;
		}
	}
	
}
