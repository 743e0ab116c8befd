/*
 * Each frame places the target object at the mouse position, ten units in front of the main
 * camera, and passes that position in screen coordinates to the trail drawer.
 */
using UnityEngine;

public class GazePointObjControler : MonoBehaviour
{
    private float pos_z = 10;//カメラからこの数値分だけ離れた位置になる

    [SerializeField] private GameObject controlTarget_Obj;//動かすスクリーンスペースのオブジェクトのTransform参照変数
    private GazeLinkLine_Create _GLLC;
    /// <summary>
    /// 起動時に必要なコンポーネントなどを取得
    /// </summary>
    private void Start()
    {
        // Takes the first trail drawer found in the scene; Update depends on it being present.
        _GLLC = FindObjectOfType<GazeLinkLine_Create>();
    }
    /// <summary>
    /// 視線軌跡描画管理処理を取得して座標を移動させる
    /// </summary>
    private void Update()
    {
        //z=距離を入れないといけない
        Vector3 spos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, pos_z);
        Vector3 vpos = Camera.main.ScreenToWorldPoint(spos);
        controlTarget_Obj.transform.position = vpos;
        // Converting back to screen space returns the mouse x and y in pixels, which are the
        // coordinates the trail drawer works with.
        var point = Camera.main.WorldToScreenPoint(vpos);
        StartCoroutine(_GLLC.GazeLinkLineManager(new Vector2(point.x, point.y)));
    }
}
