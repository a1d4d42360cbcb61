using UnityEngine;

public class restoreCover : MonoBehaviour {
	// Use this for initialization
	void Awake()
	{
		// Awake runs only while the object is already active.
		gameObject.SetActive (true);
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
