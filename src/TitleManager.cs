using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    [SerializeField] Button startButton;
    [SerializeField] Button exitButton;
    // Start is called before the first frame update
    void Start()
    {
        startButton.onClick.AddListener(() =>
            {
                // This loads the scene at build index 1.
                SceneManager.LoadScene(1);
            });
        exitButton.onClick.AddListener(() =>
            {
                Application.Quit();
            });
    }

    // Update is called once per frame
    void Update()
    {
        // Application.Quit has no effect in the Editor.
        if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
    }
}
