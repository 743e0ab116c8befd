/*
 * Loads the saved canRecord flag (true if none is saved) into GameRecoder.Instance, shows it on a
 * toggle, and saves each later toggle change under the same key.
 */
using UnityEngine;
using BayatGames.SaveGameFree;
using UnityEngine.UI;

public class RecoderSetting : MonoBehaviour
{
    [SerializeField] private Toggle recordToggle;
    private void Start() {
        GameRecoder.Instance.canRecord = SaveGame.Load("canRecord", true);
        recordToggle.isOn = GameRecoder.Instance.canRecord;
        // The listener is added after isOn is set, so setting the loaded value does not save it
        // again.
        recordToggle.onValueChanged.AddListener(SetcanRecord);
    }

    //記録の可否を決定するスイッチ
    public void SetcanRecord(bool canRecord)
    {
        GameRecoder.Instance.canRecord = canRecord;
        SaveGame.Save<bool>("canRecord", canRecord);
    }

}
