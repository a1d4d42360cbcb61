using UnityEngine;

public class restoreButtonOff : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Hides this object on its first frame, after which Update no longer runs.
		gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
