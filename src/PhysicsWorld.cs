/*
 * At start, fills a 20 by 20 grid with copies of a prefab, spaced by twice the prefab's renderer
 * extents so they sit edge to edge, each with a very small mass. Each frame, it deactivates copies
 * more than 30 units from the main camera. A deactivated copy is dropped from the tracked list and
 * is never checked again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhysicsWorld : MonoBehaviour {

	public GameObject prefabToCreate;
	
	private ArrayList itemsCreated = new ArrayList();
	
	private ArrayList clearingList = new ArrayList();
	
	
	// Use this for initialization
	void Start () {
	
			if(prefabToCreate != null){
				float xExtent =  prefabToCreate.renderer.bounds.extents.x;
				float yExtent =  prefabToCreate.renderer.bounds.extents.y;
			
				for(int i=0; i < 20;i++){
					for(int t=0; t < 20;t++){
						
						GameObject inst  = (GameObject)(GameObject.Instantiate(prefabToCreate,new Vector3(i*xExtent*2,t*yExtent*2,0),Quaternion.identity));
						inst.rigidbody.mass = 0.001f;
						itemsCreated.Add(inst);
					}// end for T
				}// end for I
				
			}// end if
	
			
	}// end Start
	
	// Update is called once per frame
	void Update () {
		
		if(prefabToCreate == null){
			return;
		}
		
		float xExtent =  prefabToCreate.renderer.bounds.extents.x;
		float yExtent =  prefabToCreate.renderer.bounds.extents.y;
		
		foreach(GameObject inst in itemsCreated){
			
				float dist = Vector3.Distance((inst.transform.position),Camera.main.transform.position);
				if(dist > 30){
					// found items that are more then 30 units away
					clearingList.Add(inst);
				}
			
		}// end for
		
		float x = Camera.main.transform.position.x - Camera.main.pixelWidth/2;
		
		// Removal happens in a second pass because removing from itemsCreated inside its own
		// foreach would throw.
		foreach(GameObject inst in clearingList){
			inst.SetActive(false);
			itemsCreated.Remove(inst);
		}
		
		clearingList.Clear();
		
	}// end UPdate
}// end CODE
