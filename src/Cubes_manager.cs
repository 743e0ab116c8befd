using UnityEngine;

// 円柱ブロックに視線が乗っていたフレーム数（MouseHit_easy / MouseHit_Hard が数える）
public class Cubes_manager : MonoBehaviour
{
    public int break_count;
}
