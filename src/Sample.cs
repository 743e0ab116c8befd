using UnityEngine;
using UnityEngine.UI;

public class Sample : MonoBehaviour
{
	/// <summary>
	/// This field hides Component.gameObject, so Start resizes the assigned object, not this one.
	/// </summary>
	[SerializeField]
	private GameObject gameObject;

	// Start is called before the first frame update
	void Start()
	{
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(10.0f, 10.0f);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
