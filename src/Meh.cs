using UnityEngine;

public class Meh : MonoBehaviour {
	float time_next_tick;
	float duration = 0.25f;
	float time_between_ticks = 0.1f;

	// Use this for initialization
	void Start () {
		time_next_tick = Time.time + time_between_ticks;
	}
	
	// Update is called once per frame
	void Update () {


		// Lifetime drops by 0.1 every 0.1 s from 0.25, reaching about -0.05 after three ticks, so
		// the object lives roughly 0.3 s.
		if (Time.time >= time_next_tick) {
						duration = duration - time_between_ticks;
						time_next_tick = Time.time + time_between_ticks;
				}
		

		if (duration <= 0){
			Destroy(gameObject);
		}
	}
}
