/*
 * Reacts to the first bullet that touches a balloon: it takes away 50 points, plays the pop sound
 * and spawns a slowly rising points popup that is removed one second later. The trigger only sets
 * the hit flag, and the next Update turns that into a fall by adding downward velocity and gravity
 * and freezing the animation.
 */
using UnityEngine;

public class BalloonHitLogic : MonoBehaviour {

	bool hit;
	bool falling;
	public Vector2 fallForce = new Vector2(0, -6.0f);
	private Vector2 lvlspeedUp = new Vector2(0, 0.5f);
	public GameObject fifty;
	public GameObject blast;
	private GameObject pointsAnim;

	public AudioClip blastsound;

	// Use this for initialization
	void Start () {
		hit = false;
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		Debug.Log("OnCollisionEnter");
		if (collider.gameObject.tag == "bulletfired" && hit == false && falling == false){
			hit = true;
			// The bullet is removed only when the hit happens at or above y = -4.9.
			if (collider.gameObject.transform.position.y >= -4.9f){
				Destroy(collider.gameObject);
			}
			
			AudioSource.PlayClipAtPoint(blastsound, transform.position);
			MainController.currentScore -= 50;
			
			pointsAnim = (GameObject) Instantiate(fifty);
			// A Lerp with t = deltaTime puts the popup 12 × deltaTime above the balloon, for
			// example 0.24 units at 0.02 s per frame.
			float posUp = Mathf.Lerp(this.transform.position.y, this.transform.position.y+12.0f, 1 * Time.deltaTime);
			pointsAnim.transform.position = new Vector2(this.transform.position.x, posUp);
			pointsAnim.rigidbody2D.velocity = lvlspeedUp;
			InvokeRepeating("killPointsAnim", 1f, 1f);
		}
	}
	
	void killPointsAnim(){
		Destroy(pointsAnim);
		CancelInvoke("killPointsAnim");
	}
	// Update is called once per frame
	void Update () {
		if (hit){
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/BlastedBalloon", typeof(GameObject)));
			go.transform.position = new Vector2(transform.position.x, transform.position.y);
			rigidbody2D.velocity = fallForce;
			go.rigidbody2D.velocity = fallForce;
			rigidbody2D.gravityScale = 1;
			GetComponent<Animator>().speed = 0;
			hit = false;
			falling = true;
		}

		if (this.transform.position.y > 5.8){
			Destroy(this.gameObject);
		}
	}
}
