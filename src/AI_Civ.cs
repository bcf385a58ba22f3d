/*
 * Moves a civilian in a square, one leg per second, and lets meh spawn a Meh_1 prefab ahead of it
 * at most once per tick. Update's one-second tick advances the leg counter and re-arms meh before
 * rotation and movement run.
 */
using UnityEngine;

public class AI_Civ : MonoBehaviour {
	float time_next_tick;
	int movement_var;
	public float movement_rate = 0.01f;
	bool armed = true;

	// Use this for initialization
	void Start () {
		time_next_tick = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time >= time_next_tick) {
			// The counter cycles 1, 2, 3, 0, and the first tick at time 0 sets it to 1, so the
			// legs go up, right, down, then left.
			movement_var++;
			if(movement_var == 4){
				movement_var = 0;
			}
			armed = true;
			time_next_tick = Time.time + 1f;
		}

		rotation ();
		movement ();
	}
	
	//make the AI walk in a square, changing direction every second.
	void movement(){
		if (movement_var == 0) {
			transform.Translate (new Vector3(-1.0f * movement_rate, 0, 0), Space.World);
		}	
		
		if (movement_var == 2) {
			transform.Translate(new Vector3(movement_rate, 0, 0), Space.World);
		}
		
		if (movement_var == 1) {
			transform.Translate(new Vector3(0, movement_rate, 0 ), Space.World);
		}
		
		if (movement_var == 3) {
			transform.Translate(new Vector3(0, -1.0f *  movement_rate, 0), Space.World);
		}
	}
	
	void rotation(){
		// This aims at the point (x, 10), so the civilian faces up while below y 10 and down while
		// above it.
		Vector3 vectorToTarget = new Vector3(transform.position.x, 10, 0) - transform.position ;
		vectorToTarget.Normalize ();
		float angle = Mathf.Atan2 (vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(0, 0, angle - 90);
	}

	public void meh(){
		if (armed){
			GameObject atk;
			atk = Resources.Load<GameObject>("Meh_1");
			Object.Instantiate(atk, transform.position + transform.up, transform.rotation);
				armed = false;
		}
	}
}
