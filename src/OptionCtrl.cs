using UnityEngine;

/// <summary>
/// The options panel: one button turns the sound on and off. The setting is kept in SaveData, and
/// the sound is on when nothing is saved.
/// </summary>
public class OptionCtrl : MonoBehaviour {
  private const string PREFIX = "Option";
  private const string KEY_SOUND = "Sound";

  public TextMesh _soundLabel;

  public void load() {
    apply(SaveData.GetInstance().get(PREFIX, KEY_SOUND, true));
  }

  private void apply(bool iSoundOn) {
    SoundManager.GetInstance().volume.Mute = !iSoundOn;
    _soundLabel.text = iSoundOn ? "Sound ON" : "Sound OFF";
  }

  private void actionBtnSound(GameObject iObject) {
    bool aSoundOn = SoundManager.GetInstance().volume.Mute;
    SaveData.GetInstance().set(PREFIX, KEY_SOUND, aSoundOn);
    apply(aSoundOn);
  }
}
