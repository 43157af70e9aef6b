/*
 * The cat enemy stays hidden until the game starts, then each frame walks toward the object tagged
 * Player along its own x axis and jumps when that target is higher and the cat is on the ground.
 * Touching the player costs the player health and knocks the cat back. It subscribes to the shared
 * game events in Start, and later events turn it on or off.
 */
using UnityEngine;

public class Cat : MonoBehaviour {
	public float speed = 1f;
	private Vector3 dir;
	public float jumpForce = 10.0f;
	// Use this for initialization
	void Start () {
	    GameEventManager.GameStart += GameStart;
	    GameEventManager.GameOver += GameOver;
	    GameEventManager.GameWin += GameWin;
	    // The object is hidden until GameStart. The event subscriptions made above keep it
	    // reachable while it is inactive.
	    gameObject.active = false;
	}
	
	// Update is called once per frame
	void Update () {
	    GameObject target = GameObject.FindWithTag("Player");
	    // When both x positions are equal, dir stays zero and the cat does not move sideways.
	    dir.Set(0, 0, 0);
	    if(target.transform.position.x < transform.position.x)
	    {
			dir.x = -1;
	    }
	    if(target.transform.position.x > transform.position.x)
		{
			dir.x = 1;
		}
		transform.Translate(dir * (speed * Time.deltaTime));
		
		bool grounded = false;
		// The ground counts as below only if something lies within 0.5 units under the cat's local
		// down direction.
		if(Physics.Raycast(transform.position, -transform.up, 0.5f))
		{
			grounded = true;
		}
		
		if(target.transform.position.y > transform.position.y)
		{
			if(grounded)
			{
				audio.Play();	
				rigidbody.AddRelativeForce(transform.up*jumpForce,ForceMode.Impulse);	
				
			}
		}
		
	}
	private void OnCollisionEnter (Collision collision)
	{
	    if(collision.gameObject.CompareTag("Player"))
	    {
	        Player p = collision.gameObject.GetComponent<Player>();
	        p.GetHit();
	        // The cat is pushed away from the player: +x by default, and -x when the player is to
	        // its right, with an impulse of 2.
	        Vector3 dir = new Vector3(1, 0, 0);
	        if (p.transform.position.x > transform.position.x){
	            dir.x = -1;
	        }
	        var force = 2f;
	        rigidbody.AddRelativeForce(dir*force,ForceMode.Impulse);
	    }
	}
	
	public void GameStart()
	{
	    gameObject.active = true;
	    enabled = true;
	    // Each cat is placed at its own spawn point, chosen by its object name.
	    if(gameObject.name == "BlueCat")
	    {
	        rigidbody.MovePosition( new Vector3(-1.731615f, -0.1466286f, 0.0f));
	    }
	    else
	    {
	        rigidbody.MovePosition( new Vector3(1.686339f, -0.1099718f, 0.0f));
	    }
	    
	}
	
	public void GameOver()
	{
	    enabled = false;
	}
	
	public void GameWin()
	{
	    enabled = false;
	}
}
