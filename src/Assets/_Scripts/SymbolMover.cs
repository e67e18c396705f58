/*
 * A fired symbol projectile: it takes its mesh and material from SymbolWardrobe, is pushed toward
 * the world origin every frame, and on its first collision reports to its owner if it hit an
 * object tagged Earth or plays the lost sound otherwise, then destroys itself.
 */
using UnityEngine;

public class SymbolMover : MonoBehaviour
{
    SymbolWardrobe SW;

    Rigidbody _rb;
    MeshFilter objMF;
    Renderer objRenderer;

    PlayerScript _Owner;

    SymbolWardrobe.Symbols thisSymbol;

    void Awake()
    {
        _rb = gameObject.GetComponent<Rigidbody>();
        objMF = gameObject.GetComponent<MeshFilter>();
        objRenderer = gameObject.GetComponent<Renderer>();
        SW = FindObjectOfType<SymbolWardrobe>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Earth")
        {
            // SetSymbolOwner must have been called before this can be reached.
            _Owner.SymbolArrived(thisSymbol);
        }
        else
        {
            SW.PlayLostSymbol();
        }

        Destroy(gameObject);
    }

    public void SetSymbol(SymbolWardrobe.Symbols symbolID)
    {
        objMF.mesh = SW.GetSymbolMesh(symbolID);
        objRenderer.material = SW.GetSymbolMaterial(symbolID);
        thisSymbol = symbolID;
    }


    public void SetSymbolOwner(PlayerScript owner)
    {
        _Owner = owner;
    }

    // Update is called once per frame
    void Update ()
    {
        if(_rb != null)
            _rb.AddForce(transform.position.normalized * -100.0f);
    }
}
