using UnityEngine;

/// <summary>
/// Base of the scene scripts: Start fills the managers that every scene uses.
/// </summary>
public class SceneBase : MonoBehaviour {
  protected MainCtrl     pMainCtrl;
  protected SoundManager pSoundManager;

  protected virtual void Start () {
    pMainCtrl     = MainCtrl.GetInstance();
    pSoundManager = SoundManager.GetInstance();
  }
}
