/*
 * Holds one static balloon mode key string that all code shares.
 */
using UnityEngine;

public class Balloon_Mode_Btn : MonoBehaviour
{
    // Option_Manager.PlayerChanged がキーを揃える
    public static string balloon_Mode_Key;
}
