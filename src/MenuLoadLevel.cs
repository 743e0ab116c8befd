/*
 * Loads a scene by build index when called, e.g. from a UI button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuLoadLevel : MonoBehaviour
{
    public void LoadLevel(int sceneToLoad)
    {
        SceneManager.LoadScene(sceneToLoad);
    }
}
