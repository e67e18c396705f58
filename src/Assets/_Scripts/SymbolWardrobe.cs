/*
 * Ties each of the four symbols to a mesh, material and success sound, plays the game's feedback
 * sounds, and times the round. Each lookup switches on the enum and indexes an inspector list, so
 * the lists need four entries in Symbol1 to Symbol4 order. PlayerScript reads the round time
 * through GameTime when a message is finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class SymbolWardrobe : MonoBehaviour
{
    public static SymbolWardrobe _WardrobeInstance;

    public GameObject SymbolPrefab;

    [SerializeField]
    List<Mesh> _symbolMeshes;
    [SerializeField]
    List<Material> _symbolMaterials;

    [SerializeField]
    List<AudioClip> _symbolSuccessSFX;
    [SerializeField]
    AudioClip _symbolMistake;
    [SerializeField]
    AudioClip _symbolLost;
    [SerializeField]
    AudioSource _GamesAudioSource;

    float _scoreTimer;

    /// <summary>
    /// All four symbols in enum order, set by the constructor; PlayerScript draws message symbols
    /// from it and colours player N with entry N - 1.
    /// </summary>
    public List<Symbols> SymbolList;

    public static SymbolWardrobe SW
    {
        get
        {
            // Returns the stored instance, creating a new object named Symbol Wardrobe with this
            // component when none is stored.
            if (_WardrobeInstance == null)
            {
                GameObject _newWardrobe = new GameObject();
                _newWardrobe.name = "Symbol Wardrobe";
                _WardrobeInstance = _newWardrobe.AddComponent<SymbolWardrobe>();
            }
            return _WardrobeInstance;
        }
    }

    public float GameTime { get { return _scoreTimer; } }

	// Use this for initialization
	void Start () {
        // These checks only log; a lookup for a symbol beyond a short list still throws.
        if (_symbolMeshes.Count < 4)
            Debug.Log("Meshes not set SymbolWardrobe");

        if (_symbolMaterials.Count < 4)
            Debug.Log("Materials not set SymbolWardrobe");

        _scoreTimer = 0.0f;
	}


    public void PlaySymbolSuccess(Symbols symbolID)
    {
        switch(symbolID)
        {
            case Symbols.Symbol1:
                // Success clips are indexed by enum order, so _symbolSuccessSFX needs four clips.
                _GamesAudioSource.PlayOneShot(_symbolSuccessSFX[0]);
                break;
            case Symbols.Symbol2:
                _GamesAudioSource.PlayOneShot(_symbolSuccessSFX[1]);
                break;
            case Symbols.Symbol3:
                _GamesAudioSource.PlayOneShot(_symbolSuccessSFX[2]);
                break;
            case Symbols.Symbol4:
                _GamesAudioSource.PlayOneShot(_symbolSuccessSFX[3]);
                break;
            // Values outside the enum play nothing.
            default:
                break;
        }
    }

    public void PlayLostSymbol()
    {
        _GamesAudioSource.PlayOneShot(_symbolLost);
    }

    public void PlayWrongSymbol()
    {
        _GamesAudioSource.PlayOneShot(_symbolMistake);
    }

    public Material GetSymbolMaterial(Symbols symbolID)
    {
        Material _retMat;
        switch (symbolID)
        {
            case Symbols.Symbol1:
                _retMat = _symbolMaterials[0];
                break;
            case Symbols.Symbol2:
                _retMat = _symbolMaterials[1];
                break;
            case Symbols.Symbol3:
                _retMat = _symbolMaterials[2];
                break;
            case Symbols.Symbol4:
                _retMat = _symbolMaterials[3];
                break;
            default:
                // Values outside the enum fall back to the first material, e.g. (Symbols)7 returns
                // _symbolMaterials[0].
                _retMat = _symbolMaterials[0];
                break;
        }

        return _retMat;
    }

    public Mesh GetSymbolMesh(Symbols symbolID)
    {
        Mesh _retMesh;
        switch (symbolID)
        {
            case Symbols.Symbol1:
                _retMesh = _symbolMeshes[0];
                break;
            case Symbols.Symbol2:
                _retMesh = _symbolMeshes[1];
                break;
            case Symbols.Symbol3:
                _retMesh = _symbolMeshes[2];
                break;
            case Symbols.Symbol4:
                _retMesh = _symbolMeshes[3];
                break;
            default:
                // Unknown values likewise fall back to the first mesh.
                _retMesh = _symbolMeshes[0];
                break;
        }

        return _retMesh;
    }

    /// <summary>
    /// Values 0 to 3 match the list indices the lookups use.
    /// </summary>
    public enum Symbols
    {
        Symbol1 = 0,
        Symbol2,
        Symbol3,
        Symbol4
    }

    public SymbolWardrobe()
    {
        List<Symbols> _AvailableSymbols = new List<Symbols>();
        _AvailableSymbols.Add(Symbols.Symbol1);
        _AvailableSymbols.Add(Symbols.Symbol2);
        _AvailableSymbols.Add(Symbols.Symbol3);
        _AvailableSymbols.Add(Symbols.Symbol4);

        SymbolList = _AvailableSymbols;
    }

	// Update is called once per frame
	void Update () 
    {
        // Round time in seconds, starting at zero in Start and adding each frame's deltaTime.
        _scoreTimer += Time.deltaTime;
	}
}
