/*
 * Orbits the object about its parent's x axis by rotating its local position each frame, and spins
 * it about the same axis.
 */
using UnityEngine;

public class PlanetRotator : MonoBehaviour
{
    [SerializeField]
    float PlanetSpeed;

    Vector3 _fromSun;
    Quaternion _PlanetRotation;
    Quaternion _PlanetSpinRotation;

    [SerializeField]
    float PlanetRotationTime = 1.0f;

    // Use this for initialization
    void Start()
    {
        _fromSun = gameObject.transform.localPosition;
        _PlanetRotation = Quaternion.FromToRotation(Vector3.up, Vector3.forward);
        _PlanetSpinRotation = Quaternion.FromToRotation(Vector3.up, Vector3.forward);
        // A random 0 to 4 multiple of the 90-degree step gives a random starting angle on the
        // orbit.
        Quaternion _initialOffset = Quaternion.SlerpUnclamped(Quaternion.identity, _PlanetRotation, Random.Range(0.0f, 4.0f));
        _fromSun = _initialOffset * _fromSun;
    }

    void Update()
    {
        // Per frame it turns 90 * deltaTime * PlanetSpeed * 0.05 degrees, e.g. 4.5 degrees a
        // second at PlanetSpeed 1.
        _fromSun = Quaternion.Slerp(Quaternion.identity, _PlanetRotation, Time.deltaTime * PlanetSpeed * 0.05f) * _fromSun;
        gameObject.transform.localPosition = _fromSun;
        gameObject.transform.localRotation = Quaternion.Slerp(Quaternion.identity, _PlanetSpinRotation, Time.deltaTime * PlanetRotationTime) * gameObject.transform.localRotation;
    }
}
