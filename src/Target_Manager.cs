/*
 * Each frame casts a ray from the pointer, skipping the RayWall layer. Time is added while the hit
 * object shares this root and reset when it does not. At the dwell time copied from
 * Option_Manager, the whole root is destroyed, Manager's counters change and
 * Create_Target.Generate is set.
 */
using UnityEngine;

/// <summary>
/// ターゲットに視線（ポインタ）が target_BreakTime 秒とどまったら割る。
/// </summary>
public class Target_Manager : MonoBehaviour
{
    public float target_BreakTime;
    public float distance_sum;
    public int distance_count;

    private float gaze_Time;
    private bool broken;

    void Awake()
    {
        target_BreakTime = Option_Manager.Dwell_Time_Pop_num;
    }

    void Update()
    {
        if (broken || Camera.main == null)
        {
            return;
        }
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, Physics.DefaultRaycastLayers & ~(1 << LayerMask.NameToLayer("RayWall"))) && hit.transform.root == transform.root)
        {
            gaze_Time += Time.deltaTime;
            if (gaze_Time >= target_BreakTime)
            {
                // Destroy takes effect later, so broken keeps the following Updates from counting
                // this target again.
                broken = true;
                Destroy(transform.root.gameObject);
                Manager.destroy_count++;
                Manager.target_count--;
                Create_Target.Generate = true;
            }
        }
        else
        {
            gaze_Time = 0f;
        }
    }
}
