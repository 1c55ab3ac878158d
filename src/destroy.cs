using UnityEngine;

public class destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Invoked by method name, so renaming des stops the object from being removed after 4
		// seconds.
		Invoke ("des",4);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void des(){
		

	
	
		Destroy(gameObject);

	}


}
