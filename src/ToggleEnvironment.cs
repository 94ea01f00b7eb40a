using UnityEngine;
using System.Collections;

// the undertunnel area will either be part of the terrain or as a set of separate gameobjects
// this script toggles between the two on start, and allows the game author to toggle at will using the 1 or 2 key

[System.Serializable]
public class ToggleEnvironment : MonoBehaviour
{

public object hide;
public Terrain terrain;

public void Start () {
		hide = GameObject.FindGameObjectsWithTag("hidethis");
 		terrain.enabled = false;
 		foreach (GameObject g in (IEnumerable)hide) {
 		 if (g.renderer.enabled == true) {
 			g.renderer.enabled = false;
 			}
 		}
}

public void Update () {
	// show the pre-fab undertunnel environment and hide the terrain
	// you should hit the pause button after pressing 1 or 2 to insure things load
    if (Input.GetKeyDown("1") || Input.GetKeyDown("[1]")) {
		foreach (GameObject g in (IEnumerable)hide) {
 		 if (g.renderer.enabled == true) {
 			g.renderer.enabled = false;
 			}
 		 else {
 		 	g.renderer.enabled = true;
 		 	terrain.enabled = false;
 			} 
		} 
    }
	// or show the terrain and hide the prefab undertunnel environment
	if (Input.GetKeyDown("2")|| Input.GetKeyDown("[2]")) {
		foreach (GameObject g in (IEnumerable)hide) {
 		 if (g.renderer.enabled == true) {
 			g.renderer.enabled = false;
 			terrain.enabled = true;
 			}
 		else { 
 		 	g.renderer.enabled = true;
 		 	terrain.enabled = false;
 			} 
		}
	} 
}

public void Main () {}

}
