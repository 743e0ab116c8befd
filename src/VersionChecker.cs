/*
 * Once per app run, fetches the latest version string from a server and compares it part by part
 * with Application.version. When the server's version is newer, it shows the update reminder and
 * link button with both versions. The OK button hides the reminder; the link button opens the
 * download page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using TMPro;

public class VersionChecker : MonoBehaviour
{
	[SerializeField] private GameObject updateRemindObject;
	[SerializeField] private GameObject linkBtn;
	[SerializeField] private TMP_Text verNumText;
	[SerializeField] private AudioSource selectSE;

	private string url;
	/// <summary>
	/// Static, so only the first instance to start runs the check, even across scene loads.
	/// </summary>
	private static bool onceOnlyLoad_bool;
	private string useVersion = "1.0.0";

	// Start is called before the first frame update
	void Start()
	{
		if (onceOnlyLoad_bool) return;
		onceOnlyLoad_bool = true;
		StartCoroutine(VersionCheck());
	}

	IEnumerator VersionCheck()
	{
		useVersion = Application.version;
		url = "https://updates.example/eyemot/version/3d_00.ver";
		UnityWebRequest request = UnityWebRequest.Get(url);
		yield return request.Send();
		// Any other response code leaves the reminder hidden.
		if (request.responseCode == 200)
		{
			string siteVer = request.downloadHandler.text;
			string[] strSplit_NetVer = request.downloadHandler.text.Split('.');
			string[] strSplit_UseVer = useVersion.Split('.');
			// Compares from the most significant part, and the first unequal part decides;
			// example: server 1.2.0 against app 1.10.0 stops at part two, since 2 < 10.
			for (int i = 0; i < strSplit_NetVer.Length; i++)
			{
				int num_Net = int.Parse(strSplit_NetVer[i]);
				// A part the app's version lacks counts as 0, so 1.0.0.1 is newer than 1.0.0.
				int num_Use = i < strSplit_UseVer.Length ? int.Parse(strSplit_UseVer[i]) : 0;
				if (num_Net > num_Use)
				{
					linkBtn.SetActive(true);
					updateRemindObject.SetActive(true);
					// Shows the app version above the server version.
					verNumText.text = useVersion + "\n" + siteVer;
					break;
				}
				if (num_Net < num_Use)
				{
					break;
				}
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void ClickedOKBtn()
	{
		selectSE.Play();
		updateRemindObject.SetActive(false);
	}

	public void ClickedLinkBtn()
	{
		Application.OpenURL("https://updates.example/download/eyemot-3d-game_00");
		selectSE.Play();
	}
}
