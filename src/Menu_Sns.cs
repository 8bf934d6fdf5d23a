/*
 * Opens _shareUrl, which the title scene sets, through Application.OpenURL.
 */
using UnityEngine;

public class Menu_Sns : MonoBehaviour {
  public string _shareUrl;

  public void share() {
    Application.OpenURL(_shareUrl);
  }
}
