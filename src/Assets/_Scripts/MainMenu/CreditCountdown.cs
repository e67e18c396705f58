using UnityEngine;

public class CreditCountdown : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Quits five seconds after the scene starts; DoQuit is looked up by name.
        Invoke("DoQuit", 5);
	}

    void DoQuit()
    {
        Application.Quit();
    }
	
}
