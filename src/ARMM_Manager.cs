/*
 * Builds the microphone choice list in a TMP dropdown and links a record toggle to
 * AudioCreateAndMakeMovie.use_recording_flag. Start creates a MikeList and keeps it in the static
 * ML. MikeList probes each device with a one-second looping capture at 44100 Hz and lists those
 * that start. It then restores the choice saved under "selectMike", and each later change updates
 * select_microphone and saves the caption text again.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ARMM_Manager : MonoBehaviour
{
	public class MikeList
	{
		private TMP_Dropdown mike_dropdown { get; set; }

		public string select_microphone { get; private set; }

		public MikeList(TMP_Dropdown mike_dropdown)
		{
			this.mike_dropdown = mike_dropdown;
			SerchMikeList();
		}

		public void SerchMikeList()
		{
			// Clearing first keeps a repeat call from stacking the "None" entry and devices onto
			// the old list.
			mike_dropdown.ClearOptions();
			string[] devices = Microphone.devices;
			List<string> options = new List<string>();
			options.Add(UnUseMike);
			foreach (string device in devices)
			{
				try
				{
					Microphone.GetDeviceCaps(device, out var minFreq, out var _);
					// A device is listed only when Start returns a clip, and the finally block
					// ends the probe whether it started, failed or threw.
					if (Microphone.Start(device, loop: true, 1, Frequency) != null)
					{
						options.Add(device);
						ErrorTextOutputer.AddLogText(device + "::" + Frequency.ToString());
					}
				}
				catch (Exception ex)
				{
					Debug.Log(ex.Message);
				}
				finally
				{
					Microphone.End(device);
				}
			}
			mike_dropdown.AddOptions(options);
			// The saved name, or "None" when nothing is saved, is turned back into its index in
			// the list just built.
			mike_dropdown.value = options.IndexOf(BayatGames.SaveGameFree.SaveGame.Load(SELECT_MIKE, UnUseMike));
			// The caption gives the shown name, so select_microphone holds the same text that the
			// listener saves.
			select_microphone = mike_dropdown.captionText.text.ToString();
			mike_dropdown.onValueChanged.AddListener(delegate
			{
				select_microphone = mike_dropdown.captionText.text.ToString();
				BayatGames.SaveGameFree.SaveGame.Save(SELECT_MIKE, mike_dropdown.captionText.text);
			});
		}
	}

	private const string SELECT_MIKE = "selectMike";

	private const string UnUseMike = "None";

	private const int Frequency = 44100;

	public static MikeList ML;

	[SerializeField]
	private TMP_Dropdown mike_dropdown;

	[SerializeField]
	private Toggle record_Toggle;

	private void Start()
	{
		ML = new MikeList(mike_dropdown);
		// The toggle starts off on each load, so recording is never carried over from an earlier
		// session.
		record_Toggle.isOn = false;
		AudioCreateAndMakeMovie.use_recording_flag = record_Toggle.isOn;
		record_Toggle.onValueChanged.AddListener(delegate
		{
			AudioCreateAndMakeMovie.use_recording_flag = record_Toggle.isOn;
		});
	}
}
