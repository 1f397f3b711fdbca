/*
 * Each frame it raycasts at the cursor's world point. While the left button is held, the stars
 * transform follows that point at z 10. Each press spawns a starBurst that is destroyed after 3
 * seconds and turns particle emission back on 0.02 seconds later. Releasing the button turns
 * emission off.
 */
using UnityEngine;

public class Stars : MonoBehaviour {

	RaycastHit2D hit2d;
	public GameObject starBurst;
	public Transform stars;
	static GameObject burst;
	public ParticleSystem starsParticle;
	public Camera myCam;

	void Update(){
		hit2d = Physics2D.Raycast (myCam.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
		if (Input.GetMouseButton (0)) {
			stars.position = new Vector3(hit2d.point.x, hit2d.point.y, 10);
		}
		if (Input.GetMouseButtonDown (0)) {
			burst = Instantiate (starBurst, new Vector3 (hit2d.point.x, hit2d.point.y, 10), Quaternion.identity);
			Destroy (burst, 3);
			Invoke("turnOn", 0.02f);
		}

		if (Input.GetMouseButtonUp (0)) {
			starsParticle.enableEmission = false;
		}


	}

	void turnOn(){
		starsParticle.enableEmission = true;
	}




}
