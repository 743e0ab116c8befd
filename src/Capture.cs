using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Capture : MonoBehaviour
{
	[SerializeField] private AudioClip Camera_Sound;
	private AudioSource SE_Audio;
	/// <summary>
	/// Keeps one capture object across scenes. Later copies destroy themselves.
	/// </summary>
	private static GameObject CaptureObject = null;
	[SerializeField] private Image shutter_Image;

	// Start is called before the first frame update
	void Start()
	{
		// シーンを跨いで存在するものだけに適用する
		if (CaptureObject == null)
		{
			CaptureObject = this.gameObject;
			DontDestroyOnLoad(this.gameObject);// 引数のオブジェクトに対し「ヒエラルキーのトップ階層に存在するか」を調べ
											   // そうであれば「DotDestroyOnLoadオブジェクト」に追加
		}
		else
		{
			Destroy(this.gameObject);
		}
		SE_Audio = GetComponent<AudioSource>();

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Each call runs its own coroutine, so overlapping calls each flash the shutter for 0.2 s.
	/// </summary>
	public void ScreenShot()
	{
		StartCoroutine(Shutter_Coroutine());
	}

	// シャッター音を再生し、スクリーンショットを保存し、シャッター Imageを使って擬似シャッターに処理するコルーチンです。
	IEnumerator Shutter_Coroutine()
	{
		// キャプチャの保存先
		string as_path = Application.dataPath + "/../YOUR_RECORD/ScreenShot/";
		// Names have one-second resolution, so two shots in the same second share a file name.
		string as_fileName = System.DateTime.Now.ToString("yyyyMMddHHmmss");
		if (!System.IO.Directory.Exists(as_path))
		{
			System.IO.Directory.CreateDirectory(as_path);
		}
		ScreenCapture.CaptureScreenshot(as_path + as_fileName + ".png"); // スクリーンショットを保存する
		SE_Audio.PlayOneShot(Camera_Sound);

		// 「画面描画の直後」まで待機する。
		// 待機しないと、シャッターImage が写りこんでしまう。
		yield return null;

		this.shutter_Image.enabled = true; // シャッター Imageの表示を有効化する
		yield return new WaitForSeconds(0.2f); // 0.2秒シャッター Imageを表示するための0.2秒の待機
		this.shutter_Image.enabled = false; // シャッター Imageの表示を無効化する

	}
}
