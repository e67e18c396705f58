/*
 * Loads the MainGame scene; ControllerInput calls it when any button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGameScript : MonoBehaviour {

    string GameSceneName = "MainGame";

    public void StartGameNow()
    {
        SceneManager.LoadScene(GameSceneName);
    }
}
