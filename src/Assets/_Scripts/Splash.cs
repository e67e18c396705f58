using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// FadeSoundIn fades the audio in while the splash waits.
/// </summary>
[RequireComponent (typeof(FadeSoundIn))]
public class Splash : MonoBehaviour {
    [SerializeField]
    string MenuSceneName;
    [SerializeField]
    float LoadMenuIn;
    float _timer;

	// Use this for initialization
	void Start () {
        _timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        _timer += Time.deltaTime;

        // Loads the menu once LoadMenuIn seconds have passed.
        if (_timer >= LoadMenuIn)
            SceneManager.LoadScene(MenuSceneName);
	}
}
