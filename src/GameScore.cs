/*
 * Stores a score as a public integer field next to a private previous score; no method here reads
 * or writes either one.
 */
using UnityEngine;

public class GameScore : MonoBehaviour {
	
	public int score;
	private int previousScore;
	
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void LoadScore(){
		
	}
	
	public void LoadScore(int LevelNumber){
		
	}
	
	public void SaveScore(){
		
	}
	
	public void SaveScore(int LevelNumber){
		
	}
	
	
}
