/*
 * Shuffles the given array in place with Unity's Random and returns that same array, not a copy.
 */
using UnityEngine;

public static class MyExtentions
{
    /// <summary>
    /// 配列を Fisher-Yates でランダムな順に並べ替えて返す。
    /// </summary>
    public static T[] Shuffle<T>(T[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            // The integer Range excludes its upper bound, so i + 1 lets j equal i.
            int j = Random.Range(0, i + 1);
            T temp = array[i];
            array[i] = array[j];
            array[j] = temp;
        }
        return array;
    }
}
