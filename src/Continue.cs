using UnityEngine;

public class Continue : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
			// Space loads the game scene, which must be in the build settings.
			if (Input.GetKey ("space")) {
				Application.LoadLevel("game_scene");
			}
			
			if (Input.GetKey ("escape")) {
				Application.Quit ();
			}
			
		}
	}
