/*
 * Finds where the camera's bottom-left and top-right view corners hit the RayWall layer and
 * publishes them as static Cam_Min and Cam_Max, refreshed every frame for other code to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisibleRange_Manager : MonoBehaviour
{
	Camera _camera;
	public static Vector3 Cam_Min;
	public static Vector3 Cam_Max;
	[SerializeField] private Transform Center;
	private float distance;
	private int rayMask;

	// Start is called before the first frame update
	void Start()
	{
		_camera = GetComponent<Camera>();
		if(Manager.GameModeName == "Normal")
			Center.position = new Vector3(0, 0, 20);
		distance = Vector3.Distance(transform.position, Center.position);
		rayMask = 1 << LayerMask.NameToLayer("RayWall");
		// Viewport (0, 0) is the bottom-left corner and (1, 1) the top-right.
		Cam_Min = GetRayhitPos(new Vector3(0, 0, 0));
		Cam_Max = GetRayhitPos(new Vector3(1, 1, 0));
		Debug.Log("rayMask: " + rayMask);
	}

	// Update is called once per frame
	void Update()
	{
		Cam_Min = GetRayhitPos(new Vector3(0, 0, 0));
		Cam_Max = GetRayhitPos(new Vector3(1, 1, 0));
	}

	/// <summary>
	/// Returns the hit point on the RayWall layer, or Vector3.zero when the ray hits nothing.
	/// </summary>
	Vector3 GetRayhitPos(Vector3 targetPos)
	{
		// カメラから対象への rayを作る
		Ray ray = _camera.ViewportPointToRay(targetPos);

		// rayが当たったかどうかのbool値
		if (Physics.Raycast(ray, out RaycastHit hit, Mathf.Infinity, rayMask))
		{
			// rayが当たったオブジェクトの位置を返す
			return hit.point;
		}
		else
		{
			// 仮の戻り値
			return Vector3.zero;
		}
	}
}
