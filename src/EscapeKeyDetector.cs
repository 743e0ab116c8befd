/*
 * Escape quits from the first scene (build index 0) and returns to it from any other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EscapeKeyDetector : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        //escキー(入力)で戻る
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                Application.Quit();
            }
            else
            {
                SceneManager.LoadScene(0); //一つ前に戻ると暴走するのでタイトルに戻るよう設定
            }
        }
    }
}
