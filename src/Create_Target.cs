/*
 * Spawns balloon targets in batches. Update runs a batch only while the static Generate flag is
 * set and clears it first, and DestroyCreateObject sets it again. Create picks a position by
 * movement type and level, instantiates and scales the prefab, and counts it in
 * Manager.target_count. Once Manager.ClearFlg is seen, spawning stops for good, and in appearance
 * mode 1 a coroutine destroys whatever is still alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 風船を出す（"ShooterObj/CameraOwner/Main Camera" に付ける）。出現モード0では CreateTargetNum_Pop 個、
/// モード1では1個ずつ。Flow は画面の左右の外から出て ball_F の力で横切り、Fix は画面内の空いた枠で膨らむ。
/// </summary>
public class Create_Target : MonoBehaviour
{
    /// <summary>
    /// Set false once the round clears, and Update never spawns again after that.
    /// </summary>
    public static bool CreateBool;
    public static bool Generate;
    /// <summary>
    /// Turns true only after the end-of-round destroy pass has waited one frame.
    /// </summary>
    public static bool InCoroutine;
    /// <summary>
    /// Uniform scale for every spawned target, also used to start Flow targets one size-width
    /// beyond the screen edge.
    /// </summary>
    public static Vector3 Size;

    // Option_Manager.TargetType ごとのターゲット
    [SerializeField] private GameObject[] target_Prefab;

    private const float Target_Z = 5.46f;
    private const int Slot_Columns = 5;
    private List<GameObject> targets = new List<GameObject>();
    /// <summary>
    /// Fix grid cells, where a null entry means the cell is free.
    /// </summary>
    private GameObject[] slots;
    private bool cleared;

    void Start()
    {
        CreateBool = true;
        Generate = true;
        InCoroutine = false;
        cleared = false;
        // Each size step above 1 adds half the base scale: size 1 gives 1 and size 3 gives 2.
        float scale = 1f + 0.5f * (Option_Manager.Balloon_Size_num - 1);
        Size = new Vector3(scale, scale, scale);
        // CreateTargetNum_Pop is clamped to 1..20 and doubled, so there are 2 to 40 cells; a value
        // of 6 gives 12 cells.
        slots = new GameObject[Mathf.Clamp(Option_Manager.CreateTargetNum_Pop, 1, 20) * 2];
    }

    void Update()
    {
        // The cleared flag makes this block run only once per component.
        if (Manager.ClearFlg && !cleared)
        {
            cleared = true;
            CreateBool = false;
            if (Option_Manager.BalloonAppearanceMode == 1)
            {
                BalloonLocusCreate.ClearedDestroy = true;
                StartCoroutine(DestroyRemaining());
            }
            // Nothing is spawned on the frame the round clears.
            return;
        }
        // 表示範囲（VisibleRange_Manager）が分かるまで待つ
        if (!CreateBool || !Generate || VisibleRange_Manager.Cam_Min == VisibleRange_Manager.Cam_Max)
        {
            return;
        }
        // Clearing Generate first allows one batch per signal; a batch cut short by a full grid
        // waits for the next DestroyCreateObject call.
        Generate = false;
        // target_count は風船が消えたその場で減る（Destroy はフレームの終わりなので数えない）
        int count = Option_Manager.BalloonAppearanceMode == 0 ? Option_Manager.CreateTargetNum_Pop : 1;
        while (Manager.target_count < count)
        {
            // Create fails only when every Fix cell is taken, so the loop cannot spin forever.
            if (!Create())
            {
                break;
            }
        }
    }

    bool Create()
    {
        Vector3 min = VisibleRange_Manager.Cam_Min;
        Vector3 max = VisibleRange_Manager.Cam_Max;
        Vector3 pos;
        int slot = -1;
        if (Option_Manager.TargetMove_str == "Fix")
        {
            List<int> free = new List<int>();
            for (int i = 0; i < slots.Length; i++)
            {
                if (slots[i] == null) free.Add(i);
            }
            if (free.Count == 0) return false;
            slot = free[Random.Range(0, free.Count)];
            // Ceiling division: 12 cells over 5 columns gives 3 rows.
            int rows = (slots.Length + Slot_Columns - 1) / Slot_Columns;
            // Each cell centre sits at (index + 0.5) / count across the visible range. Slot 7 with
            // 3 rows is column 2 and row 1, so both fractions are 0.5.
            float x = Mathf.Lerp(min.x, max.x, (slot % Slot_Columns + 0.5f) / Slot_Columns);
            float y = Mathf.Lerp(min.y, max.y, (slot / Slot_Columns + 0.5f) / rows);
            pos = new Vector3(x, y, Target_Z);
        }
        else if (Manager.Game_level == "Hard")
        {
            // 奥から手前（プレイヤーの方）へ飛んでくる
            pos = new Vector3(Random.Range(min.x, max.x) * 0.5f, Random.Range(min.y, max.y) * 0.5f, 24f);
        }
        else
        {
            // Random.Range on ints excludes 2, so left and right edges are equally likely.
            float side = Random.Range(0, 2) == 0 ? min.x - Size.x : max.x + Size.x;
            pos = new Vector3(side, Random.Range(min.y, max.y), Target_Z);
        }

        // Clamping the index means an out-of-range TargetType uses the first or last prefab.
        GameObject target = Instantiate(target_Prefab[Mathf.Clamp(Option_Manager.TargetType, 0, target_Prefab.Length - 1)], pos, Quaternion.identity);
        target.transform.localScale = Vector3.Scale(target.transform.localScale, Size);
        // Non-Fix targets get -1, which DestroyCreateObject ignores as outside the slot array.
        target.GetComponent<ball_F>().createNum = slot;
        // 枠を空けるのは出現モード0の Fix だけ（ball_F.OnDestroy）なので、そのときだけ枠を埋める
        if (slot >= 0 && Option_Manager.BalloonAppearanceMode == 0) slots[slot] = target;
        // targets keeps every spawned object, so DestroyRemaining checks each one against null.
        targets.Add(target);
        Manager.target_count++;
        return true;
    }

    /// <summary>
    /// Fix のターゲットが消えたら、その枠を空ける。
    /// </summary>
    public void DestroyCreateObject(int slot)
    {
        if (slot >= 0 && slot < slots.Length)
        {
            slots[slot] = null;
        }
        // Any call, even with an invalid slot, lets the next Update run a spawn batch.
        Generate = true;
    }

    /// <summary>
    /// 終了時にまだ飛んでいる風船を消し、その軌跡を BalloonLocusCreate に渡す。
    /// </summary>
    IEnumerator DestroyRemaining()
    {
        foreach (GameObject target in targets)
        {
            if (target != null) Destroy(target);
        }
        // Destroy takes effect at the end of the frame, so waiting one frame means InCoroutine
        // turns true only after the targets are gone.
        yield return null;
        InCoroutine = true;
    }
}
