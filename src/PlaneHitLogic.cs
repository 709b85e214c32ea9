/*
 * Handles a plane being shot. A trigger from a "bulletfired" object flags the plane once,
 * subtracts 50 from the shared score and spawns a points object drifting upward. The following
 * Update spawns a blast, makes the plane fall under gravity and freezes its animation. The plane
 * is destroyed once it rises above y 5.8.
 */
using UnityEngine;

public class PlaneHitLogic : MonoBehaviour {
	private bool hit;
	private bool falling;
	public Vector2 fallForce = new Vector2 (0f,-8f);
	private Vector2 lvlspeedUp = new Vector2(0f,0.5f);
	
	public GameObject fifty;
	public GameObject blast;	
	public AudioClip blastsound;
	private GameObject pointsAnim;
	// Use this for initialization
	void Start () {
		hit = false;	
	
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		Debug.Log ("OnCollisionEnter");
		// The hit and falling flags make later bullets ignored once a hit is registered.
		if(collider.gameObject.tag == "bulletfired" && !hit && !falling)
		{
			hit = true;
			
			// The bullet is removed only at or above y -4.9; lower bullets keep flying.
			if(collider.gameObject.transform.position.y >= -4.9f){
				Destroy(collider.gameObject);
			}
			AudioSource.PlayClipAtPoint(blastsound, this.transform.position);
			MainController.currentScore -= 50;
			pointsAnim = (GameObject)Instantiate(fifty);
			// With t equal to deltaTime, the points object starts only a fraction of 12 units up;
			// at 60 fps, t≈0.0167 gives about 0.2.
			float newY = Mathf.Lerp(this.transform.position.y,(this.transform.position.y + 12f), 1 * Time.deltaTime);
			pointsAnim.transform.position = new Vector2( this.transform.position.x, newY);
			pointsAnim.rigidbody2D.velocity = lvlspeedUp;
			// The invoke cancels itself on its first call, so it acts as a single destroy after
			// one second.
			InvokeRepeating ("killPointsAnim",1f,1f);
		}
	}
	
	void killPointsAnim ()
	{
		Destroy (pointsAnim);
		CancelInvoke("killPointsAnim");
	}
	
	// Update is called once per frame
	void Update () {
		// The hit flag is consumed here once and falling is set, so only one blast is spawned.
		if(hit){
			GameObject newBlast = (GameObject)Instantiate(blast);
			newBlast.transform.position = new Vector2(this.transform.position.x,this.transform.position.y);
			
			rigidbody2D.velocity = fallForce;
			newBlast.rigidbody2D.velocity = fallForce;
			rigidbody2D.gravityScale = 1f;
			GetComponent<Animator>().speed = 0;
			hit = false;
			falling = true;
		}
		if(this.transform.position.y > 5.8f)
		{
			Destroy(this.gameObject);
		}
	}
}
