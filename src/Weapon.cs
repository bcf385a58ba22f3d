using UnityEngine;

public class Weapon : MonoBehaviour {

	GameObject following_object;
	float time_next_tick;
	float duration = 0.1f;
	float time_between_ticks = 0.5f;
	
	// Use this for initialization
	void Start () {
		// Follows whichever object is tagged Player; with none found, Update throws.
		following_object = GameObject.FindWithTag("Player");
			time_next_tick = Time.time + time_between_ticks;
	}
	
	// Update is called once per frame
	void Update () {

		//set the position of the object to occur at the position of the character
		transform.position = following_object.transform.position + 1.0f * following_object.transform.up;
		transform.rotation = following_object.transform.rotation;

		// The first tick comes 0.5 s after Start and drops duration from 0.1 to -0.4, so the
		// weapon lives about half a second.
		if (Time.time >= time_next_tick) {
			duration = duration - time_between_ticks;
			time_next_tick = Time.time + time_between_ticks;
		}

		if (duration <= 0){
			Destroy(gameObject);
		}

	}
	
	void OnTriggerEnter2D(Collider2D other){
		//Check if enemy, move the enemy down by 1
		if (other.tag == "Enemy") {
						// Knockback is one unit along the enemy's local down, which is directly
						// away from its target.
						other.transform.Translate(new Vector3(0, -1.0f, 0));
		}

		//Check if civilian, make civilian do something
		if (other.tag == "Civ") {
						other.GetComponent<AI_Civ>().meh();
		}
	}
}
