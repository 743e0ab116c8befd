using UnityEngine;
using UnityEngine.EventSystems;

public class title_ray : MonoBehaviour, IPointerEnterHandler//ユーザーインターフェースのイベントトリガー？
{
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
		//Data is a class that inherits from the BaseEventDataObject
	//刺さり判定を取る
		//レイを飛ばした時点から
	public void OnPointerEnter(PointerEventData eventData)
	{
	    // Runs once each time the pointer enters this UI element. An EventSystem must be present
	    // in the scene.
	    Debug.Log("The cursor entered the selectable UI element.");
	}

}
