/*
 * Runs one player's round: Awake builds a random symbol message and colours the player's
 * MessageUIDisplay, Start places the player at a screen corner and hides it if unused, FireSymbol
 * launches a SymbolMover that reports back through SymbolArrived, and Update animates the reload
 * tilt. Symbols must arrive in message order; finishing posts announcements, may record the
 * highscore and schedules Singleton's QuitToMenu.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour
{
    SymbolWardrobe SW;

    public int PlayerID;

    List<SymbolWardrobe.Symbols> messageSending;
    /// <summary>
    /// Number of message symbols delivered in order, which is also the index of the next expected
    /// symbol.
    /// </summary>
    int IndexOfSuccessfullySentSymbols;

    float _reloadTimer;
    Quaternion _reloadRotation;
    Quaternion _startingRotation;
    [SerializeField]
    MessageUIDisplay _playersUI;

    void Awake()
    {
        SW = FindObjectOfType<SymbolWardrobe>();

        messageSending = new List<SymbolWardrobe.Symbols>();
        messageSending.Add(SW.SymbolList[Random.Range(0, SW.SymbolList.Count)]);
        _playersUI.SetUISymbol(0, messageSending[0]);
        for (int i = 1; i < Singleton.SI.MessageLength; ++i)
        {
            SymbolWardrobe.Symbols _next = SW.SymbolList[Random.Range(0, SW.SymbolList.Count)];
            // Redraws until the symbol differs from the one before, so e.g. 1,3,1,4 can occur but
            // 1,1,3,4 cannot; SymbolList needs two or more entries for this loop to end.
            while (_next == messageSending[messageSending.Count - 1])
                _next = SW.SymbolList[Random.Range(0, SW.SymbolList.Count)];

            messageSending.Add(_next);
            _playersUI.SetUISymbol(i, messageSending[i]);
        }
    }

	// Use this for initialization
	void Start ()
    {
        PositionPlayer();

        _startingRotation = gameObject.transform.rotation;
        _reloadRotation = Quaternion.FromToRotation(Vector3.right, Vector3.up);

        // Player IDs above the chosen count are disabled along with their UI.
        if (PlayerID > Singleton.SI.NumPlayers)
        {
            _playersUI.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
            
        for(int i = 0; i < gameObject.transform.childCount; ++i)
        {
            Renderer _child = gameObject.transform.GetChild(i).GetComponent<Renderer>();

            // Player N's child renderers use the material of SymbolList entry N - 1.
            if (_child != null)
                _child.material = SW.GetSymbolMaterial(SW.SymbolList[PlayerID - 1]);
        }
	}

    void PositionPlayer()
    {
        Vector3 _screenCoordsofPlayer;
        // IDs 1 to 4 map to the top-left, bottom-right, top-right and bottom-left screen corners;
        // any other ID uses the origin.
        switch (PlayerID)
        {
            case 1:
        _screenCoordsofPlayer = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, -Camera.main.transform.position.x));
                break;
            case 2:
         _screenCoordsofPlayer = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, -Camera.main.transform.position.x));
                break;
            case 3:
         _screenCoordsofPlayer = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, -Camera.main.transform.position.x));
                break;
            case 4:
         _screenCoordsofPlayer = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.x));
                break;
            default:
                _screenCoordsofPlayer = Vector3.zero;
                break;
        }

        _screenCoordsofPlayer.x = 0;

        // Keeps 80 percent of the corner point, e.g. (0, 5, 8) becomes (0, 4, 6.4), then the next
        // line faces the player toward the origin.
        gameObject.transform.position = _screenCoordsofPlayer - (_screenCoordsofPlayer * 0.2f);
        gameObject.transform.rotation = Quaternion.LookRotation(gameObject.transform.position * -1, Vector3.right);
    }

    public void FireSymbol(SymbolWardrobe.Symbols SymbolID)
    {
        // Presses during reload are dropped, not queued.
        if (_reloadTimer <= 0)
        {
            GameObject _Symbol = GameObject.Instantiate(SW.SymbolPrefab, transform.position, Quaternion.identity) as GameObject;
            SymbolMover _mover = _Symbol.GetComponent<SymbolMover>();

            _mover.SetSymbol(SymbolID);
            _mover.SetSymbolOwner(this);

            _reloadTimer = Singleton.SI.SendingRate;
        }
    }

    public void SymbolArrived(SymbolWardrobe.Symbols symbolID)
    {
        // Symbols arriving after the message is complete are ignored.
        if (IndexOfSuccessfullySentSymbols < messageSending.Count)
        {
            if (symbolID == messageSending[IndexOfSuccessfullySentSymbols])
            {
                SW.PlaySymbolSuccess(symbolID);

                _playersUI.NextIndex();

                ++IndexOfSuccessfullySentSymbols;

                if (IndexOfSuccessfullySentSymbols >= messageSending.Count)
                {
                    FindObjectOfType<TimedMessageManager>().SetMessage("Player " + PlayerID + " got their message through first!!", 2.0f);

                    // A negative Highscore means no record yet, so the first finish always
                    // records; the 4.5-second delay lets both 2-second announcements show.
                    if (SW.GameTime < Singleton.SI.Highscore || Singleton.SI.Highscore < 0)
                    {
                        FindObjectOfType<TimedMessageManager>().SetMessage("They've made a new Highscore!!\n" + SW.GameTime.ToString("N1"), 2.0f);
                        Singleton.SI.Highscore = SW.GameTime;
                        Singleton.SI.Invoke("QuitToMenu", 4.5f);
                    }
                    else
                    {
                        Singleton.SI.Invoke("QuitToMenu", 2.5f);
                    }
                }
            }
            else
            {
                // A wrong symbol only plays a sound and does not reset progress.
                SW.PlayWrongSymbol();
            }
        }
    }

	void Update () 
    {
        if (_reloadTimer > 0)
        {
            _reloadTimer -= Time.deltaTime;
            if (_reloadTimer < 0)
                _reloadTimer = 0;


            // The tilt grows from 0 to the full 90 degrees as the reload runs out, e.g. 45 degrees
            // halfway through; at zero it holds full tilt until the next shot.
            transform.rotation = _startingRotation * Quaternion.Slerp(Quaternion.identity, _reloadRotation, 1 - (_reloadTimer / Singleton.SI.SendingRate));
        }
	}
}
