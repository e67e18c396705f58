/*
 * Keeps settings and the best time across scene loads, reached through SI, which creates the
 * holder object on first use; Start marks it to survive scene changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Singleton : MonoBehaviour 
{
    public static Singleton _SingletonInstance;

    public int _NumberOfPlayers = 4;
    [SerializeField]
    public int MaxNumberOfPlayers = 4;
    public int MessageLength = 4;
    public float SendingRate = 0.5f;

    [SerializeField]
    string MenuSceneName = "MainMenu";

    float _bestTime = -1.0f;

    #region Getters/Setters
    public static Singleton SI
    {
        get
        {
            if (_SingletonInstance == null)
            {
                GameObject _newsingle = new GameObject();
                _newsingle.name = "Undying";
                _SingletonInstance = _newsingle.AddComponent<Singleton>();
            }   
            return _SingletonInstance;
        }
    }

    public int NumPlayers
    {
        get
        {
            return _NumberOfPlayers;
        }
        set
        {
            // Clamps to 1..MaxNumberOfPlayers, e.g. 6 becomes 4 and 0 becomes 1 with the default
            // maximum.
            if (value > MaxNumberOfPlayers)
                _NumberOfPlayers = MaxNumberOfPlayers;
            else if (value < 1)
                _NumberOfPlayers = 1;
            else
                _NumberOfPlayers = value;
        }
    }

    public float Highscore
    {
        get { return _bestTime; }
        set 
        {
            // Keeps only a lower time; while _bestTime is negative, meaning no record, any value
            // is accepted.
            if (_bestTime < 0)
                _bestTime = value;
            else if (value < _bestTime)
                _bestTime = value;
        }
    }
    #endregion

    /// <summary>
    /// Invoked by name from PlayerScript after a message is completed.
    /// </summary>
    public void QuitToMenu()
    {
        SceneManager.LoadScene(MenuSceneName);
    }

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this);
	}
}
