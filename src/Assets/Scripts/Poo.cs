using UnityEngine;

public class Poo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
	    if(other.CompareTag("Player"))
	    {
			audio.Play();
	        // The 0.25 s delay lets the sound start. The Poo still counts toward the win check
	        // until it is gone.
	        Destroy(gameObject, 0.25f);
	    }
	}
}
