using UnityEngine;
using UnityEngine.UI;//追加
using UnityEngine.EventSystems;//追加
using UnityEngine.SceneManagement;

/// <summary>
/// SwichMode is static, so it survives scene loads. Start copies it back onto the Toggle.
/// </summary>
public class Toggle_script : MonoBehaviour
{

  public GameObject toggle;

	//切り替えたフラグをMainシーンに伝えないと
	//静的なフィールドを作る
	public static bool SwichMode=false;
  // Start is called before the first frame update
  void Start()
  {
  	//前の状態を反映させる
		if(SwichMode)
		{
			toggle.GetComponent<Toggle>().isOn=true;
		}
		else
		{
			toggle.GetComponent<Toggle>().isOn=false;
		}
  }

  public void ClickedToggle() {
    // Called by the Toggle. It mirrors isOn into SwichMode.
    if (toggle.GetComponent<Toggle>().isOn) {

			SwichMode=true;

    } else {

			SwichMode = false;

    }
	}


}
