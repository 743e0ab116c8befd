/*
 * Keeps the vibration sound flag in save data, off by default. The toggle reads the stored value
 * and saves its opposite.
 */
using BayatGames.SaveGameFree;
using UnityEngine;

/// <summary>
/// 振動SEのオン・オフ。SaveGame に保存する。
/// </summary>
public class ViberationSE : MonoBehaviour
{
    private const string ViberationSE_Key = "ViberationSEFlag";

    public static bool GetViberationSEFlag()
    {
        return SaveGame.Load<bool>(ViberationSE_Key, false);
    }

    public static void ViberationSEFlagChange()
    {
        SaveGame.Save<bool>(ViberationSE_Key, !GetViberationSEFlag());
    }
}
