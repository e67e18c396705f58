/*
 * Drives the main menu from a controller: pushing the stick right or left changes the player
 * count, any button starts the game, and Cancel loads the credits scene.
 */
using UnityEngine;

public class ControllerInput : MonoBehaviour {

    [SerializeField]
    float InputDelay = 0.5f;

    float _timer;

	// Use this for initialization
	void Start () {
        _timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // Stick input is ignored while _timer is positive, so a held stick steps the count once
        // per InputDelay, e.g. twice a second at 0.5.
        if (_timer <= 0)
        {
            if (Input.GetAxis("Horizontal") > 0.5f)
            {
                FindObjectOfType<NumPlayers>().IncNumPlayers();
                _timer = InputDelay;
            }
            else if (Input.GetAxis("Horizontal") < -0.5f)
            {
                FindObjectOfType<NumPlayers>().DecNumPlayers();
                _timer = InputDelay;
            }
        }
        else
        {
            _timer -= Time.deltaTime;
        }

        if (Input.GetAxis("AnyButton") > 0)
        {
            FindObjectOfType<StartGameScript>().StartGameNow();
        }
        if (Input.GetAxis("Cancel") > 0)
        {
            FindObjectOfType<QuitGame>().QuitGameButton();
        }
	}
}
