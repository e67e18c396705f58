/*
 * Animates one instruction line: its text first drifts along TextMovement, then falls, and the
 * object destroys itself once it is beyond KillDistance from where it started.
 */
using UnityEngine;

public class Instructions : MonoBehaviour
{
    float _timer;

    Vector3 StartLocation;
    [SerializeField]
    TextMesh tmpTxt;
    [SerializeField]
    Vector3 TextMovement;
    [SerializeField]
    float FirstDistance;
    [SerializeField]
    float KillDistance;
    [SerializeField]
    float MovementSpeed = 1.5f;

    void Start()
    {
        StartLocation = transform.position;
    }

    public void SetMessage(string bunchOfText)
    {
        tmpTxt.text = bunchOfText;
    }

    void Update()
    {
        _timer += Time.deltaTime;

        // Distance is taken from this object's position at Start, while movement is applied to the
        // text mesh's transform and scales with MovementSpeed.
        if ((transform.position - StartLocation).magnitude < FirstDistance)
        {
            tmpTxt.transform.position += (TextMovement * Time.deltaTime * MovementSpeed);
        }
        else if((transform.position - StartLocation).magnitude < KillDistance)
        {
            // The fall runs at three times MovementSpeed units per second.
            tmpTxt.transform.position += (Vector3.down * Time.deltaTime * 3 * MovementSpeed);
        }
        else if ((transform.position - StartLocation).magnitude > KillDistance)
        {
            Destroy(gameObject);
        }
    }

}
