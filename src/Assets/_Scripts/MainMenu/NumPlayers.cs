/*
 * Shows and steps the shared player count on the menu; every change goes through
 * Singleton.SI.NumPlayers, whose setter clamps it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumPlayers : MonoBehaviour 
{
    [SerializeField]
    Text DisplayObj;

    [SerializeField]
    int StartingNumberOfPlayers = 1;

	// Use this for initialization
    void Start()
    {
        // An out-of-range count is reset to StartingNumberOfPlayers before it is displayed.
        if (Singleton.SI.NumPlayers < 1 || Singleton.SI.NumPlayers > Singleton.SI.MaxNumberOfPlayers)
            Singleton.SI.NumPlayers = StartingNumberOfPlayers;

        DisplayObj.text = Singleton.SI.NumPlayers.ToString();
	}

    public void IncNumPlayers()
    {
        // At the maximum, incrementing leaves the count and the display unchanged.
        Singleton.SI.NumPlayers = Singleton.SI.NumPlayers + 1;
        DisplayObj.text = Singleton.SI.NumPlayers.ToString();
    }

    public void DecNumPlayers()
    {
        Singleton.SI.NumPlayers = Singleton.SI.NumPlayers - 1;
        DisplayObj.text = Singleton.SI.NumPlayers.ToString();
    }

}
