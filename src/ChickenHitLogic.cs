/*
 * Handles a bird being hit. The first bullet awards 10 points to a bird tagged bigChick and 30 to
 * any other bird, and shows the matching popup, which rises and is destroyed after one second.
 * Touching a plane also starts the fall, but gives no score. Update carries out the fall on the
 * next frame: it flips the bird, sends it down under gravity and stops its animation.
 */
using UnityEngine;

public class ChickenHitLogic : MonoBehaviour {

	bool hit;
	bool falling;
	public Vector2 fallForce = new Vector2(0, -6.0f);
	private Vector2 lvlspeedUp = new Vector2(0, 0.5f);

	public GameObject tenPoints;
	public GameObject thirtyPoints;
	private GameObject pointsAnim;
	// Use this for initialization
	void Start () {
		hit = false;
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		Debug.Log("OnCollisionEnter");
		if (collider.gameObject.tag == "bulletfired" && hit == false && falling == false){
			hit = true;
			if (collider.gameObject.transform.position.y >= -4.9f){
				Destroy(collider.gameObject);
			}
			
			if (tag == "bigChick"){
				MainController.currentScore += 10;
				pointsAnim = (GameObject) Instantiate(tenPoints);
			}else{
				MainController.currentScore += 30;
				pointsAnim = (GameObject) Instantiate(thirtyPoints);
			}
			
			float posUp = Mathf.Lerp(this.transform.position.y, this.transform.position.y+12.0f, 1 * Time.deltaTime);
			pointsAnim.transform.position = new Vector2(this.transform.position.x, posUp);
			pointsAnim.rigidbody2D.velocity = lvlspeedUp;
			// The repeating invoke cancels itself on its first run, so it fires only once, one
			// second later.
			InvokeRepeating("killPointsAnim", 1f, 1f);
		}else if (collider.gameObject.tag == "plane" && falling == false){
			hit = true;
		}
		
	}
	
	void killPointsAnim(){
		Destroy(pointsAnim);
		CancelInvoke("killPointsAnim");
	}
	
	// Update is called once per frame
	void Update () {
		if (hit){
			transform.Rotate(180.0f,0f,0f);
			rigidbody2D.velocity = fallForce;
			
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
