using UnityEngine;
using System;

public class SwitchBoxUsage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
		// Any failure detecting or opening the box is swallowed, so the game runs on without it.
		try
		{
			if(miyasuku.SwitchBox.Instance.IsConnected())
            	miyasuku.SwitchBox.Instance.Open();
		}
		catch (System.Exception)
		{

		}
    }

    // Update is called once per frame
    void Update()
    {
			if(miyasuku.SwitchBox.Instance.IsOpened)
			{
				// While the box is open, the output switch goes on then off within the same frame,
				// every frame.
				miyasuku.SwitchBox.Instance.SetOutputSwitchState(true);
				miyasuku.SwitchBox.Instance.SetOutputSwitchState(false);
			}
    }

		/// <summary>
		/// Closes the box whenever this object is destroyed, including on a scene change.
		/// </summary>
		private void OnDestroy()
		{
			//シーンが変わるたびに閉じる
			miyasuku.SwitchBox.Instance.Close();
		}
}
