/*
 * Splash scene that waits five seconds after Start, then loads the title scene with a fully
 * transparent black color.
 */
using UnityEngine;

public class Sc01Splash : SceneBase {

	// Use this for initialization
	protected override void Start () {
		base.Start();
		Debug.Log("Start");
    Invoke("startTitle", 5f);

	}

  private void startTitle () {
    pMainCtrl.loadScene("Sc02Title", true, new Color(0, 0, 0, 0.0f));
	}
}
