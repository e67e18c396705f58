using UnityEngine;

public class CameraAlignment : MonoBehaviour {
    Quaternion _rotation;

	// Use this for initialization
	void Start () {
        _rotation = gameObject.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
        // Reapplies the starting world rotation every frame, so parent rotation never tilts this
        // object.
        gameObject.transform.rotation = _rotation;
	}
}
