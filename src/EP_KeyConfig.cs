/*
 * Sets up a screen with three buttons that play a select sound: one quits the application, one
 * loads the first scene in the build (index 0), and one only plays the sound. Escape also returns
 * to scene 0, without the sound.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;


public class EP_KeyConfig : MonoBehaviour
{
    [SerializeField] private AudioSource selectSE = default;
    [SerializeField] private Button exitBtn = default;
    [SerializeField] private Button backBtn = default;
    [SerializeField] private Button gazeBtn = default;

    // Start is called before the first frame update
    private void Start()
    {
        exitBtn.onClick.AddListener(()=>
        {
            // The sound is started after Quit; Unity ignores Quit in the Editor.
            Application.Quit();
            selectSE.Play();
        });

        backBtn.onClick.AddListener(()=>
        {
            SceneManager.LoadSceneAsync(0);
            selectSE.Play();
        });

        gazeBtn.onClick.AddListener(()=>
        {
            selectSE.Play();
        });

    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Loads asynchronously; the current scene stays active until the load completes.
            SceneManager.LoadSceneAsync(0);
        }
    }
}
