using UnityEngine;

public class bgCamera : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Destroys this object as soon as it wakes, so Start and Update never run.
		DestroyImmediate (this.gameObject);
	}
	
	void Start () {
	
	}

	void Update () {
	
	}
}
