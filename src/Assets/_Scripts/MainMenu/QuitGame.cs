/*
 * Button handler, also called by ControllerInput on Cancel, that loads the Credits scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitGame : MonoBehaviour
{
    public void QuitGameButton()
    {
        SceneManager.LoadScene("Credits");
    }
}
