/*
 * Handles the on-screen text and the keyboard controls outside play. It shows the title and
 * instructions at launch, switches text on for game start, game over and win, and shows health as
 * a row of plus signs. While it is enabled, which is every state except active play, it flashes
 * its texts in random colors, lets Escape quit, and lets Space trigger game start.
 */
using UnityEngine;

public class GUI : MonoBehaviour {
	/// <summary>
	/// Start sets this static reference. SetHealth depends on it and fails if it is called before
	/// this component has started.
	/// </summary>
	static GUI instance;
	
	public GUIText creditsText;
	public GUIText winnerText;
	public GUIText titleText;
	public GUIText healthText;
	public GUIText gameOverText;
	public GUIText instructionsText;
	
	static int count;

	// Use this for initialization
	void Start () {
	    instance = this;
	    
	    GameEventManager.GameStart += GameStart;
	    GameEventManager.GameOver += GameOver;
	    GameEventManager.GameWin += GameWin;
	    
		gameOverText.enabled = false;
		winnerText.enabled = false;
		titleText.enabled = true;
		titleText.gameObject.active = true;
		instructionsText.enabled = true;
		creditsText.enabled = true;
		healthText.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		  if (Input.GetKey(KeyCode.Escape)) 
            {
            Application.Quit();
            }
		// Frame counter. Every eighth frame it moves the winner and game-over texts.
		count++;
		instance.winnerText.material.color = new Color(Random.Range(0f, 1f),
Random.Range(0f, 1f),Random.Range(0f, 1f), 1.0f);
		instance.gameOverText.material.color = new Color(Random.Range(0f, 1f), 
Random.Range(0f, 1f),Random.Range(0f, 1f), 1.0f);
		instance.titleText.material.color = new Color(Random.Range(0f, 1f),
Random.Range(0f, 1f),Random.Range(0f, 1f), 1.0f);
		if(count % 8 == 0){
		    // Positions are drawn from 0 to 1, so each text lands somewhere in the visible
		    // viewport.
		    instance.winnerText.transform.position = new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0);
		    instance.gameOverText.transform.position = new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), 0);
		}
		
		// This only works while the component is enabled. GameStart disables it, so Space can
		// restart only from the title, game-over or win screen.
		if (Input.GetKeyDown("space"))
		{
	        GameEventManager.TriggerGameStart();
		}
	}
	
	void GameWin()
	{
		healthText.enabled = false;
		winnerText.enabled = true;
		winnerText.audio.Play();
		enabled = true;
	}
	
	void GameStart()
	{
		gameOverText.enabled = false;
		instructionsText.enabled = false;
		titleText.enabled = false;
		winnerText.enabled = false;
		
		enabled = false;
		creditsText.enabled = false;
		healthText.enabled = true;
	}
	void GameOver()
	{
		gameOverText.enabled = true;
		instructionsText.enabled = false;
		gameOverText.audio.Play();
		enabled = true;
		healthText.enabled = false;
	}
	
	public static void SetHealth(int health)
	{
	    instance.healthText.text = "Health ";
	    // Adds one plus sign per health point. For example, 3 gives "Health +++", and zero or less
	    // gives just "Health ".
	    for(int i = 0; i<health; i++)
	    {
	        instance.healthText.text += "+";
	    }
	}
}
