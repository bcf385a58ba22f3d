/*
 * Chases the assigned target. Every half-second tick advances a four-step counter and re-arms the
 * attack. Rotation turns local up toward the target, and movement steps along local up for three
 * of every four ticks. Touching the Player deals damage at most once per tick.
 */
using UnityEngine;

public class AI_Enemy : MonoBehaviour {
	float time_next_tick;
	int movement_var;
	float time_between_ticks = 0.5f;
	public GameObject target;
	public float movement_rate = 0.05f;
	bool armed = true;
	
	// Use this for initialization
	void Start () {
		time_next_tick = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time >= time_next_tick) {
			movement_var++;
			if(movement_var == 4){
				movement_var = 0;
			}
			armed = true;
			time_next_tick = Time.time + time_between_ticks;
		}
		
		rotation ();
		movement ();
	}
	
	//make the AI run in a direction
	void movement(){
		if (movement_var < 3){
			transform.Translate(new Vector3(0, movement_rate, 0 ));
		}
	}
	
	void rotation(){
		// target must be assigned, or this line throws on every frame.
		Vector3 vectorToTarget = target.transform.position - transform.position;
		vectorToTarget.Normalize ();
		float angle = Mathf.Atan2 (vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(0, 0, angle - 90);
	}

	void OnTriggerStay2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			if(armed){
				other.gameObject.GetComponent<CharacterState>().take_damage();
				armed = false;
			}
		}
	}
}
