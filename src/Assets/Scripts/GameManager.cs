using UnityEngine;

/// <summary>
/// Runs a round of collectibles. On game start it clears any Poo-tagged objects and spawns six new
/// ones at fixed points. While enabled, it checks each frame and declares a win once no Poo-tagged
/// object is left.
/// </summary>
public class GameManager : MonoBehaviour {

    public Poo pooPrefab;
    
	// Use this for initialization
	void Start () {
	    GameEventManager.GameStart += GameStart;
	    GameEventManager.GameOver += GameOver;
	    GameEventManager.GameWin += GameWin;
	    
	    gameObject.active = false;
	}
	
	// Update is called once per frame
	void Update () {
	    GameObject[] foundPoo = GameObject.FindGameObjectsWithTag("Poo");
	    // Tagged objects still count until they are actually destroyed, so the win fires only
	    // after the last one's delayed destruction.
	    if(foundPoo.GetLength(0) < 1)
	    {
	        // GameWin disables this component, which stops the check from firing the event again.
	        GameEventManager.TriggerGameWin();
	    }
	}
	
	public void GameStart()
	{
	    gameObject.active = true;
	    enabled = true;
	    GameObject[] foundPoo = GameObject.FindGameObjectsWithTag("Poo");
	    foreach(GameObject poo in foundPoo)
	    {
	        // Immediate destruction keeps the old objects from being counted again within the same
	        // frame.
	        DestroyImmediate(poo);
	    }
	    Instantiate(pooPrefab, new Vector3(2.175768f, -0.4170151f, 0.0f), Quaternion.identity);
	    Instantiate(pooPrefab, new Vector3(0.028997f, 2.236292f, 0.0f), Quaternion.identity);
	    Instantiate(pooPrefab, new Vector3(1.855865f, 1.30836f, 0.0f), Quaternion.identity);
	    Instantiate(pooPrefab, new Vector3(-2.131452f, -0.4170151f, 0.0f), Quaternion.identity);
		Instantiate(pooPrefab, new Vector3(-1.870363f, 1.29386f, 0.0f), Quaternion.identity);
	    Instantiate(pooPrefab, new Vector3(0.0f, 0.8443937f, 0.0f), Quaternion.identity);
	    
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
