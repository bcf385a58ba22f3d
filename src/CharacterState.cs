/*
 * Runs the player character: WASD moves it in world space, it turns to face the mouse, and a left
 * click fires one of three random weapon prefabs at most once per second. Each attack destroys all
 * Spotlight objects and zeroes damage_current, while take_damage spawns one Spotlight per hit
 * until the count reaches damage_max.
 */
using UnityEngine;

public class CharacterState : MonoBehaviour {
	float time_next_tick;
	float time_between_ticks = 1.0f;
	public int damage_max = 10;
	public double damage_current = 10;
	public float movement_rate = 0.1f;
	bool armed = true;
	bool information_armed = true;
	
	// Use this for initialization
	void Start () {
		time_next_tick = 0;
		// Starting at the maximum means take_damage does nothing until the first attack zeroes the
		// count.
		damage_current = damage_max;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time >= time_next_tick) {
			armed = true;
			time_next_tick = Time.time + time_between_ticks;
		}

		if (Input.GetKey ("escape")) {
			Application.Quit ();
		}

		attack ();
		movement ();
		rotation ();
	}
	
	//Handle movement
	void movement(){
		if (Input.GetKey ("a")) {
			transform.Translate(new Vector3(-1.0f * movement_rate, 0, 0), Space.World);
		}
		
		if (Input.GetKey ("d")) {
			transform.Translate(new Vector3(movement_rate, 0, 0), Space.World);
		}
		
		if (Input.GetKey ("w")) {
			transform.Translate(new Vector3(0, movement_rate, 0), Space.World);
		}
		
		if (Input.GetKey ("s")) {
			transform.Translate(new Vector3(0, -1.0f *  movement_rate, 0), Space.World);
		}
	}
	
	//Rotates the character to face the mouse cursor
	void rotation(){
		Vector3 vectorToTarget = Camera.main.ScreenToWorldPoint (Input.mousePosition) - transform.position;
		vectorToTarget.Normalize ();
		float angle = Mathf.Atan2 (vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		// Subtracting 90 turns local up toward the cursor: a cursor straight to the right gives an
		// angle of 0, so the rotation is -90.
		transform.rotation = Quaternion.Euler(0, 0, angle - 90);
	}

	public void take_damage(){
		//take 1 damage
		if (damage_current < damage_max) {
			Object atk;
			atk = Resources.Load("Spotlight");
			Object.Instantiate(atk);
			damage_current++;
		}
	}
	
	void attack(){
		if (Input.GetMouseButton (0) && armed) {
			
			// The integer overload excludes the upper bound, giving 0, 1 or 2.
			int rand = Random.Range(0,3);

			if( rand == 0 ){
				GameObject atk;
				atk = Resources.Load<GameObject>("Weapon_1");
				Object.Instantiate(atk, transform.position + transform.up, transform.rotation);
			} else if( rand == 1 ) {
				GameObject atk;
				atk = Resources.Load<GameObject>("Weapon_2");
				Object.Instantiate(atk, transform.position + transform.up, transform.rotation);
			} else {
				GameObject atk;
				atk = Resources.Load<GameObject>("Weapon_3");
				Object.Instantiate(atk, transform.position + transform.up, transform.rotation);
			}

			clear_spotlights();
			armed = false;
				
		}
	}

	void clear_spotlights(){

		GameObject[] objectArray = GameObject.FindGameObjectsWithTag("Spotlight");
		foreach (GameObject obj in objectArray) {
			Destroy(obj);
		}

		damage_current = 0;

	}

}
