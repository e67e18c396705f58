/*
 * Each frame forwards at most one symbol press per active player to that player's PlayerScript,
 * and Escape loads the main menu scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class InputRouter : MonoBehaviour 
{
    [SerializeField]
    List<PlayerScript> Players;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Players needs at least NumPlayers entries in player order, because entry i reads the
        // input axes of player i + 1.
        for (int i = 0; i < Singleton.SI.NumPlayers; ++i)
        {
            int _playerNum = i + 1;
            // The else-if chain means A wins over B, X and Y when several buttons are held at
            // once.
            if (Input.GetAxis("Player" + _playerNum + "A") > 0)
                Players[i].FireSymbol(SymbolWardrobe.Symbols.Symbol1);
            else if (Input.GetAxis("Player" + _playerNum + "B") > 0)
                Players[i].FireSymbol(SymbolWardrobe.Symbols.Symbol2);
            else if (Input.GetAxis("Player" + _playerNum + "X") > 0)
                Players[i].FireSymbol(SymbolWardrobe.Symbols.Symbol3);
            else if (Input.GetAxis("Player" + _playerNum + "Y") > 0)
                Players[i].FireSymbol(SymbolWardrobe.Symbols.Symbol4);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
            SceneManager.LoadScene("MainMenu");
	}

}
