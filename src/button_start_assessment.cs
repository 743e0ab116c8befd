/*
 * Button handler that sets the game level to Hard, plays the click sound, then loads the
 * assessment scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class button_start_assessment : MonoBehaviour
{
    public AudioClip SE;

    public void Button_hard()
    {
        Manager.Game_level = "Hard";
        GetComponent<AudioSource>().PlayOneShot(SE);
        SceneManager.LoadScene("AssessmentScene");
    }
}
