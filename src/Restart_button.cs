/*
 * Provides button handlers: Restart reloads the easy scene, Title plays a click sound then loads
 * the title scene, and End plays the sound then quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart_button : MonoBehaviour
{
	public AudioClip SE;
    public void Restart(){
        SceneManager.LoadScene("EasyScene");
    }
    public void Title(){
		GetComponent<AudioSource>().PlayOneShot(SE);//小気味良い音
        SceneManager.LoadScene("TitleScene");
    }
    public void End(){
		GetComponent<AudioSource>().PlayOneShot(SE);//小気味良い音
        Application.Quit();
    }
}
