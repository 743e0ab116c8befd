/*
 * Draws a fading gaze trail as thin Image segments between successive pointer positions on a
 * canvas. GazeLinkLineManager receives each point, remembers the previous one, and calls
 * CreateGazeLinkLine to place a segment between them. Each segment is filed under a bucket number,
 * which is the running timer divided by 0.5 s. FixedUpdate advances that timer and, once it passes
 * the trail lifetime, destroys the bucket created that long ago. Start (also rerun through
 * StateReset_Method) reloads the settings from Option_Manager, clears old segments and sets up the
 * on/off toggle and its cover.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;

public class GazeLinkLine_Create : MonoBehaviour 
{
    /// <summary>
    /// 視線軌跡生成処理のために必要な設定変数群
    /// </summary>
    private const float gazeLinkLineRejectTime = 0.5f;//視線軌跡削除までにかかる時間[s]
    [SerializeField] private Transform gazeLinkLineCanvas_Transform;//視線軌跡生成先CanvasのTransform参照変数
    [SerializeField] private GameObject gazeLinkLine_Obj;//視線軌跡を書くために必要なImage Definition Prefab参照変数
    [SerializeField] private GameObject gazePointer_Obj;//マウスに追従する視線ポインタ(画像ファイルを変更すれば見た目を変えられる)
    [SerializeField] private Toggle gazeTrace_Toggle;//視線というUIで視線軌跡描画のオンオフを操作するようのToggle参照変数
    [SerializeField] private GameObject gazeTraceValueChangeCover_Obj;//視線軌跡がオフのときに視線軌跡の設定を触れないように覆うImage

    /// <summary>
    /// Keys are whole bucket numbers stored as floats; segments created within the same 0.5 s slice
    /// share one list.
    /// </summary>
    private Dictionary<float,List<GameObject>> gazeLinkLineObj_Dic;//視線軌跡を描くImage Definition Prefabのインスタンス群を、生成時間をキーにしてDictionary型でまとめた連想配列
    private List<List<GameObject>> gazeLinkLineObj_List_List = null;//視線軌跡を描くImage Definition Prefabのインスタンス群のリスト。

    private float gazeLinkLineTimer = 0f;//視線軌跡の保存時間を管理するタイマー
    /// <summary>
    /// Starts at -1 so that bucket 0 still counts as a change on the first removal pass.
    /// </summary>
    private int loops;//現在の視線軌跡のループ番号

    private GameObject g_obj;//視線に追従するGameObject
    private IEnumerator traceCreateCoroutine = default;
    /// <summary>
    /// These static settings are shared by every instance, and Start overwrites them from
    /// Option_Manager.
    /// </summary>
    private static float gazeLinkLineInterval = 3f;//視線軌跡が消失するまでにかかる時間[s]
    private static bool gazeLinkLineFlag = false;//視線軌跡を描画するかどうか
    private static Color gazeLinkLineColor = new Color(1.0f, 0f, 0f);//視線軌跡の色
    private static float gazeLinkLineSize = 5f;//視線軌跡の太さ
    private void FixedUpdate()
    {
        //視線軌跡の描き出し
        if (gazeLinkLineFlag)
        {
            // An x of -1 marks that no previous point exists yet, so the timer waits for the first
            // point.
            if (_oldGazePoint.x == -1) return;
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the timer advances
            // per physics step.
            gazeLinkLineTimer += Time.deltaTime;
            //視線軌跡の削除
            if (gazeLinkLineTimer >= gazeLinkLineInterval)
            {
                // Gives the bucket created Interval seconds ago. For example, with Interval 3 and
                // timer 4.2: (4.2 - 3) / 0.5 = 2.4, so bucket 2, holding the segments made between
                // 1.0 s and 1.5 s, is removed.
                var currentLoops = (int)((gazeLinkLineTimer - gazeLinkLineInterval) / gazeLinkLineRejectTime);
                // Compares against the last removed bucket so that each bucket is destroyed only
                // once, not on every fixed step.
                if (loops != currentLoops)
                {
                    loops = currentLoops;
                    if (gazeLinkLineObj_Dic.ContainsKey(loops))
                    {
                        foreach (var obj in gazeLinkLineObj_Dic[loops])
                        {
                            Destroy(obj);
                        }
                        gazeLinkLineObj_Dic.Remove(loops);
                    }
                }
                
            }
        }
        else
        {
            //視線軌跡描画フラグが切れたときに残っている視線軌跡イメージを消す。タイマーなどをリセット
            if (_oldGazePoint.x != -1)
            {
                // Drawing was switched off while a trail existed: the clock and sentinel are reset
                // and every segment is destroyed, so nothing is left over when drawing resumes.
                gazeLinkLineTimer = 0f;
                loops = -1;
                _oldGazePoint = new Vector2(-1f, -1f);
                foreach (var item in gazeLinkLineObj_Dic)
                {
                    foreach (var obj in item.Value)
                    {
                        Destroy(obj);
                    }
                }
            }
        }
        
    }

    //視線軌跡の描き出し処理
    public IEnumerator GazeLinkLineManager(Vector2 point)
    {
        // When drawing is off, the point is not even stored, so the next trail starts fresh.
        if (!gazeLinkLineFlag)
        {
            yield break;
        }
        // Bucket for the current time, for example timer 1.3 gives bucket 2.
        var currentLoops = (int)(gazeLinkLineTimer / gazeLinkLineRejectTime);
        if (_oldGazePoint.x == -1)
        {
            _oldGazePoint = point;
        }
        else
        {
            // A segment takes one frame to create, and points that arrive meanwhile are dropped.
            // The old point advances only after creation, so consecutive segments join end to end.
            if (traceCreateCoroutine == null)
            {
                traceCreateCoroutine = CreateGazeLinkLine(_oldGazePoint, point, currentLoops);
                yield return StartCoroutine(traceCreateCoroutine);
                _oldGazePoint = point;
                traceCreateCoroutine = null;
            }
            
        }
        
    }

    public void StateReset_Method()
    {
        // Start is a coroutine, so it can be restarted here to reload the settings and clear the
        // trail.
        StartCoroutine(Start());
    }

    private Vector2 _oldGazePoint = new Vector2(-1, -1);//視線軌跡の前の時点位置情報

    //視線軌跡設定画面Canvasが表示されたときにPrefabを生成する。シーンアセット生成時に生成してしまうと、シーン遷移の際に視線軌跡が上書きされる恐れがあるため。
    IEnumerator Start()
    {
        // The cover goes fully transparent if drawing was on, or dims if drawing was off and the
        // cover was hidden, and is shown while the settings reload.
        if (gazeTraceValueChangeCover_Obj != null)
        { 
            if (gazeLinkLineFlag) gazeTraceValueChangeCover_Obj.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            else
            {
                if(!gazeTraceValueChangeCover_Obj.activeSelf)
                    gazeTraceValueChangeCover_Obj.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
            }
            gazeTraceValueChangeCover_Obj.SetActive(true);
        }
        // Keeps drawing off during the wait, which also lets FixedUpdate clear any remaining
        // trail.
        gazeLinkLineFlag = false;
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(gazeLinkLineRejectTime);
        gazeLinkLineInterval = Option_Manager.GazeTrace_Time;
        gazeLinkLineFlag = Option_Manager.GazeTrace_Flag;
        // The option colour is applied with full opacity.
        gazeLinkLine_Obj.GetComponent<Image>().color = new Color(Option_Manager.GazeTrace_Color.r, Option_Manager.GazeTrace_Color.g, Option_Manager.GazeTrace_Color.b, 1.0f);
        gazeLinkLineSize = Option_Manager.GazeTrace_Width;
        Debug.Log("gazeLinkLineInterval:" + gazeLinkLineInterval);
        Debug.Log("gazeLinkLineFlag:" + gazeLinkLineFlag);
        Debug.Log("gazeLinkLine_Obj.GetComponent<Image>().color:" + gazeLinkLine_Obj.GetComponent<Image>().color);
        Debug.Log("gazeLinkLineSize:" + gazeLinkLineSize);
        //移動する視線のオブジェクトを生成
        if (g_obj == null)
        {
            // The pointer is instantiated only once; later restarts reuse it.
            g_obj = Instantiate(gazePointer_Obj);
        }
        // The pointer object exists but its sprite is hidden.
        g_obj.GetComponent<SpriteRenderer>().enabled = false;
        //視線軌跡保存情報の初期化処理と視線軌跡情報の破壊
        loops = -1;
        if (gazeLinkLineObj_Dic == null) gazeLinkLineObj_Dic = new Dictionary<float, List<GameObject>>();
        else
        {
            gazeLinkLineTimer = 0f;
            _oldGazePoint = new Vector2(-1f, -1f);
            foreach (var item in gazeLinkLineObj_Dic)
            {
                foreach (var obj in item.Value){
                    Destroy(obj);
                }
            }
        }
        //視線軌跡描き出しのオンオフのみがオフジェクト指定できないのでToggleのリスナーのみ記述する
        if(gazeTrace_Toggle != null)
        {
            // Set before the listener is added, so this assignment does not change the flag.
            gazeTrace_Toggle.isOn = true;
            gazeTrace_Toggle.onValueChanged.AddListener((bool a) =>
            {
                gazeLinkLineFlag = gazeTrace_Toggle.isOn;
            });
        }
        // After a frame, the flag is taken from the options again, then the cover is hidden when
        // drawing is on and dimmed when it is off.
        yield return new WaitForEndOfFrame();
        gazeLinkLineFlag = Option_Manager.GazeTrace_Flag;
        if (gazeTraceValueChangeCover_Obj != null)
        {
            if (gazeLinkLineFlag) gazeTraceValueChangeCover_Obj.SetActive(false);
            else gazeTraceValueChangeCover_Obj.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
        }
    }

    public void gazeLinkLineBoolReset()
    {
        // Toggles drawing and stores the new state as 1 (on) or 0 (off).
        gazeLinkLineFlag = !gazeLinkLineFlag;
        var key = "gazeTraceEnable_Key";
        var value = 0;
        if (gazeLinkLineFlag)
        {
            value = 1;
        }
        
        SaveGame.Save(key, value);
    }
    //視線軌跡を描くためのImage Definition Prefabのインスタンス化を管理する処理
    IEnumerator CreateGazeLinkLine(Vector2 vec_1, Vector2 vec_2,int time)
    {
        // a and b form the vector from vec_2 to vec_1, and c is its length.
        var a = (vec_1.x - vec_2.x);
        var b = (vec_1.y - vec_2.y);
        var c = Mathf.Sqrt(Mathf.Pow(a, 2) + Mathf.Pow(b, 2));
        var gazeLinkLineObj = Instantiate(gazeLinkLine_Obj);
        // The name records the bucket number, the same key used in the dictionary.
        gazeLinkLineObj.name = time.ToString();
        gazeLinkLineObj.transform.SetParent(gazeLinkLineCanvas_Transform,false);
        // Putting it first among the canvas children renders it behind the other children.
        gazeLinkLineObj.transform.SetAsFirstSibling();
        // The width spans the distance between the points; the height is the line thickness.
        gazeLinkLineObj.GetComponent<RectTransform>().sizeDelta = new Vector2(c, gazeLinkLineSize);
        // Places the centre at the midpoint. For vec_1 (0,0) and vec_2 (30,40): a = -30, b = -40,
        // c = 50, position (15,20).
        gazeLinkLineObj.transform.position = new Vector3(vec_1.x + -a / 2, vec_1.y + -b / 2, 0);
        // Converts atan2 from radians to degrees. In the example above, atan2(-40,-30) ≈ -126.9°,
        // which aligns the width axis with the line through both points.
        gazeLinkLineObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, Mathf.Atan2(b, a) * 360 / (Mathf.PI * 2));
        // Creates the bucket list on first use, then adds the segment to it.
        if (!gazeLinkLineObj_Dic.ContainsKey(time))
        {
            gazeLinkLineObj_Dic.Add(time, new List<GameObject>());
        }
        gazeLinkLineObj_Dic[time].Add(gazeLinkLineObj);
        yield return null;
    }
}
