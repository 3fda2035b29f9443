/*
 * Lays an endless row of ground tiles ahead of its own moving transform. Every tile and upper
 * object comes from three pools of four instances, created in Start. Each frame, Update checks
 * whether the spawner has passed the end of the last tile and, if so, places the next tile one
 * tile length further on. Before Begin, only plain ground is laid. After Begin, the first tiles
 * follow a fixed arrangement and later tiles are picked at random. Obstacle x positions are queued
 * so a caller reads the oldest with getLastPos and drops it with PassObstacle.
 */
using UnityEngine;
using System.Collections;

public class GroundSpawn : MonoBehaviour {
	public GameObject[] obj = new GameObject[3];
	public float spawnFreq = 1f;
	
	private int counter;
	private bool gamestarted;
	
	private GameObject[] obj1Pool = new GameObject[4];
	private GameObject[] obj2Pool = new GameObject[4];
	private GameObject[] obj3Pool = new GameObject[4];
	
	/// <summary>
	/// These are spawn codes for the first tiles of each game, indexed by counter. {0, 2} gives one
	/// plain tile, then ground with an object 6 units above it.
	/// </summary>
	private int[] arrangements;
	/// <summary>
	/// Each new tile goes at lastx + groundsize, so tiles sit 8.64 units apart.
	/// </summary>
	private float lastx;
	private float groundsize = 8.64f;
	
	/// <summary>
	/// The queue holds positions oldest first. Each entry is the spawner's own x at spawn time, not
	/// the tile's.
	/// </summary>
	private System.Collections.ArrayList existingObjPosX;
	
	private GameObject groundClone; 
	
	void Awake(){
		existingObjPosX = new System.Collections.ArrayList();
		this.arrangements = new int[]{0, 2};
	}
	
	void Start () {
		gamestarted = false;
		// The first tile is fixed at x 1.8. The spawner must pass 1.8 + 8.64 = 10.44 before the
		// second tile is placed at 10.44.
		groundClone = (GameObject) Instantiate(obj[0], new Vector3(1.8f,-2.9f,0),Quaternion.identity);
		lastx = groundClone.transform.position.x;
		
		Vector3 outOfScreen = new Vector3(-100,-100,10);
		
		for(int i = 0; i < obj1Pool.Length; i++) {
			obj1Pool[i] = (GameObject) Instantiate(obj[0], outOfScreen,Quaternion.identity);
			obj1Pool[i].SetActive(false);
		}
		
		for(int i = 0; i < obj2Pool.Length; i++) {
			obj2Pool[i] = (GameObject) Instantiate(obj[1], outOfScreen,Quaternion.identity);
			obj2Pool[i].SetActive(false);
		}
		
		for(int i = 0; i < obj3Pool.Length; i++) {
			obj3Pool[i] = (GameObject) Instantiate(obj[2], outOfScreen,Quaternion.identity);
			obj3Pool[i].SetActive(false);
		}
	}
	
	public void Begin() {
		counter = 0;
		gamestarted = true;
	}
	
	public void End() {
		counter = 0;
		gamestarted = false;
	}
	
	/// <summary>
	/// Returns 0 when the queue is empty. The game controller treats 0 as no pending obstacle.
	/// </summary>
	public float getLastPos() {
		if(this.existingObjPosX == null) {
			return 0f;
		}
		else if(this.existingObjPosX.Count > 0) {
			return (float) this.existingObjPosX[0];
		}
		else {
			return 0f;
		}
	}
	
	public ArrayList getLastPositions() {
		return this.existingObjPosX;
	}
	
	public void PassObstacle() {
		if(existingObjPosX.Count > 0)
			existingObjPosX.RemoveAt(0);
	}
	
	/// <summary>
	/// Returns the first inactive instance of the chosen pool, or null when all four are active.
	/// Unknown indices use the plain ground pool.
	/// </summary>
	GameObject GetPooledObject(int index) {
		GameObject[] pool = obj1Pool;
		switch(index) {
		case 0:
			pool = obj1Pool;
			break;
			
		case 1:
			pool = obj2Pool;
			break;
			
		case 2:
			pool = obj3Pool;
			break;
			
		default:
			pool = obj1Pool;
			break;
		}
		
		for(int i = 0; i < pool.Length; i++) {
			if(!pool[i].activeInHierarchy) {
				return pool[i];
			}
		}
		
		return null;
		
	}
	
	void Update () 
	{
		if(transform.position.x > lastx + groundsize) {
			Vector3 pos = new Vector3( lastx + groundsize, transform.position.y , transform.position.z);
			
			if(gamestarted) {
				Vector3 objposition = new Vector3(transform.position.x,transform.position.y + 6f,transform.position.z); 
				
				// if within arrangement range, spawn as defined in arrangement
				if(this.counter < this.arrangements.Length) {
					if(this.arrangements[this.counter] == 0) {
						groundClone = GetPooledObject(0);
						groundClone.SetActive(true);
						groundClone.transform.position = pos;
					} else if(this.arrangements[this.counter] == 1) {
						groundClone = GetPooledObject(1);
						groundClone.SetActive(true);
						groundClone.transform.position = pos;
						existingObjPosX.Add(transform.position.x);
					} else if(this.arrangements[this.counter] == 2) {
		                groundClone = GetPooledObject(0);
						groundClone.SetActive(true);
			            groundClone.transform.position = pos;
					
		                GameObject flyingbike = GetPooledObject(2);
		                flyingbike.SetActive(true);
			            flyingbike.transform.position = objposition;
						existingObjPosX.Add(transform.position.x);
					} else {
						groundClone = GetPooledObject(0);
						groundClone.SetActive(true);
						groundClone.transform.position = pos;
					}
					
				// if not within arrangement, randomly pick one and spawn
				} else {
					// The int overload excludes the upper bound, so random runs from 0 to 4. That
					// gives plain ground a 1 in 5 chance, a pool-1 tile 2 in 5, and ground plus an
					// upper object 2 in 5.
					int random = Random.Range(0,5);
					switch(random) {
					case 0:
						groundClone = GetPooledObject(0);
						groundClone.SetActive(true);
						groundClone.transform.position = pos;
						break;
						
					case 1:
					case 2:
						groundClone = GetPooledObject(1);
						groundClone.SetActive(true);
						groundClone.transform.position = pos;
						existingObjPosX.Add(transform.position.x);
						break;
						
					case 3:
					case 4:
		                groundClone = GetPooledObject(0);
						groundClone.SetActive(true);
			            groundClone.transform.position = pos;
					
		                GameObject flyingbike = GetPooledObject(2);
		                flyingbike.SetActive(true);
			            flyingbike.transform.position = objposition;
						existingObjPosX.Add(transform.position.x);
						break;	
					}
				}
				
				this.counter ++;
				
			// if game not started, spawn plain ground only
			} else {
				groundClone = GetPooledObject(0);
				groundClone.transform.position = pos;
				groundClone.SetActive(true);
			}
			
			// Every branch leaves groundClone on the tile placed at pos, so lastx advances by
			// exactly one tile length.
			lastx = groundClone.transform.position.x;
		}
		
	}
}
