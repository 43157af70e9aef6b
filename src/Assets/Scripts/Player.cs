/*
 * The player character, hidden until game start. Horizontal input moves it sideways, and it jumps
 * only when there is ground within one unit below it. It loses health when hit and triggers game
 * over once health drops below 1. GameStart resets its position and sets health to 10, and every
 * change is passed to GUI.SetHealth.
 */
using UnityEngine;


public class Player : MonoBehaviour {

public int health;
public float speed = 10;
public float jumpForce = 1000;
public float airModifier = 0.2f;
int jumpCount;

	// Use this for initialization
	public void Start () {
	    GameEventManager.GameStart += GameStart;
	    GameEventManager.GameOver += GameOver;
	    GameEventManager.GameWin += GameWin;
	    
	    gameObject.active = false;
	}

	// Update is called once per frame
	public void Update () 
	{
	    if (Input.GetKey(KeyCode.Escape)) 
	    {
	        Application.Quit();
	    }
	    
	    Vector3 speedX = Input.GetAxis("Horizontal")*transform.right*Time.deltaTime*speed;
	    Vector3 speedY = Input.GetAxis("Vertical")*transform.forward*Time.deltaTime*speed;
	    
	    bool grounded = false;
	    if(Physics.Raycast(transform.position,-transform.up,1.0f))
	    {
	        grounded = true;
	        jumpCount = 0;
	    }
	    else
	    {
	        // In the air, input is scaled by airModifier. At the default 0.2 that gives a fifth of
	        // normal control.
	        speedX *= airModifier;
	        speedY *= airModifier;
	        grounded = false;
	    }
	    
	    if(Input.GetButtonDown("Jump"))
	    {
	        if(grounded)
	        {
	            rigidbody.AddRelativeForce(transform.up*jumpForce, ForceMode.Impulse);
	            jumpCount++;
	        }
	    }
	    
	    // Only the horizontal part is applied, in local space.
	    transform.Translate(speedX);
	    
	    
	}
	
	public void GetHit()
	{
	    health--;
	    GUI.SetHealth(health);
	    // Starting from 10 health, the tenth hit brings it to 0 and ends the game. Any earlier hit
	    // plays the hurt sound instead.
	    if(health < 1)
	    {
	        GameEventManager.TriggerGameOver();
	    }
	    else
	    {
	        audio.Play();
	    }
	}
	
	public void GameStart()
	{
	    gameObject.active = true;
	    enabled = true;
	    // MovePosition moves the body during the physics step, placing it back at the spawn point.
	    rigidbody.MovePosition( new Vector3(0.0211693f,0.03629255f,0.0f));
		health = 10;
		GUI.SetHealth(health);
	    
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
