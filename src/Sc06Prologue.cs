using UnityEngine;

/// <summary>
/// The prologue that a new game shows. Its one button goes on to the room.
/// </summary>
public class Sc06Prologue : SceneBase {

  private void actionBtnNext(GameObject iObject) {
    Debug.Log(iObject, iObject);
    pMainCtrl.loadScene("Sc03Main", true, new Color(0, 0, 0, 0));
  }
}
