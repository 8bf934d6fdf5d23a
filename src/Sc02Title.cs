/*
 * Title screen menu. The START_TIME preference marks existing progress. Without it, Continue is
 * greyed out and its collider disabled; with it, Start first shows a confirmation before resetting
 * and loading the prologue. After a 1.75 second pause a black curtain slides down while a fade
 * strip stays clamped to its edge, and both are hidden once the curtain is off screen. The option,
 * help and SNS buttons only toggle panels or share.
 */
using UnityEngine;
using System.Collections;

public class Sc02Title : SceneBase {
  public OptionCtrl _optionCtrl;
  public GameObject _confirm;
  public GameObject _continue;
  public GameObject _help;
  public Transform  _fade;
  public Transform  _black;
  public Menu_Sns   _sns;
  private Sprite mFadeSprite;
  private Sprite mBlackSprite;
  
  protected override void Start () {
    base.Start();
    Debug.Log("Start");
    _optionCtrl.load();
    AdvertisementManager.GetInstance().requestFooterBanner();
    AdvertisementManager.GetInstance().hideFooterBanner();
    // The prologue flag is cleared every time the title scene starts.
    pMainCtrl._usePrologue = false;
    pSoundManager.PlayBGM(1);
    mFadeSprite = _fade.GetComponent<SpriteRenderer>().sprite;
    mBlackSprite = _black.GetComponent<SpriteRenderer>().sprite;
    _help.SetActive(false);
    _optionCtrl.gameObject.SetActive(false);
    _confirm.SetActive(false);

    if (!PlayerPrefs.HasKey("START_TIME")) {
      _continue.GetComponent<SpriteRenderer>().color = new Color(0.34f, 0.34f, 0.34f, 0.64f);
      _continue.GetComponent<Collider>().enabled = false;
    } else {
      _continue.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f);
      _continue.GetComponent<Collider>().enabled = true;
    }

    StartCoroutine(this.fadeShowMenu());
  }

  private void fixFadePosition() {
    // Keeps the fade center within half its own height of the curtain's top edge. For example, a
    // curtain half height of 10 and a fade half height of 1 allow an offset of 9 to 11 above the
    // curtain center.
    float aPositiveRange = mBlackSprite.bounds.size.y * _black.localScale.y * 0.5f + mFadeSprite.bounds.size.y * _fade.lossyScale.y * 0.5f;
    float aNegativeRange = mBlackSprite.bounds.size.y * _black.localScale.y * 0.5f - mFadeSprite.bounds.size.y * _fade.lossyScale.y * 0.5f;
    _fade.position = _black.position + Vector3.up * Mathf.Clamp(_fade.position.y - _black.position.y, aNegativeRange, aPositiveRange);
  }

  private IEnumerator fadeShowMenu() { // 黒幕下降処理
    yield return new WaitForSeconds(1.75f);
    // Moves 0.042 units per frame, so the duration depends on frame rate; the loop ends once the
    // curtain is at or below y = -15.
    while (_black.position.y > -15f) {
      _black.position += Vector3.up * -0.042f;
      fixFadePosition();
      yield return 0;
    }
    _black.gameObject.SetActive(false);
    _fade.gameObject.SetActive(false);
  }
  
  private void openOptionMenu(){
    _optionCtrl.gameObject.SetActive(true);
  }
  
  private void closeOptionMenu(){
    _optionCtrl.gameObject.SetActive(false);
  }
  
  private void actionBtnStart(GameObject iObject) {
    Debug.Log(iObject, iObject);
    // Existing progress brings up the confirmation panel first; Accept then does the same
    // reset-and-load as a fresh start.
    if (PlayerPrefs.HasKey("START_TIME")) {
      _confirm.SetActive(true);
    } else {
      pSoundManager.PlaySE(22);
      pMainCtrl.reset();
      pMainCtrl.loadScene("Sc06Prologue", true, new Color(0, 0, 0, 0));
    }
  }
  private void actionBtnContinue(GameObject iObject) {
    Debug.Log(iObject, iObject);
    pSoundManager.PlaySE(22);
    pMainCtrl.loadScene("Sc03Main", true, new Color(0, 0, 0, 0));

  }
  private void actionBtnOption(GameObject iObject) {
    Debug.Log(iObject, iObject);
    openOptionMenu();
  }
  private void actionBtnHelp(GameObject iObject) { 
    Debug.Log(iObject, iObject);
    _help.SetActive(true);
  }
  
  private void actionCloseOption(GameObject iObject) {
    Debug.Log(iObject, iObject);
    closeOptionMenu();
  }

  private void actionBtnAccept(GameObject iObject) {
    Debug.Log(iObject, iObject);
    pSoundManager.PlaySE(22);
    pMainCtrl.reset();
		pMainCtrl.loadScene("Sc06Prologue", true, new Color(0, 0, 0, 0));
  }

  private void actionBtnReject(GameObject iObject) {
    Debug.Log(iObject, iObject);
    _confirm.SetActive(false);
  }

  private void actionFaceBook(GameObject iObject) {
    _sns.share();
    Debug.Log("FB : " + iObject);
  }
  private void actionTwitter(GameObject iObject) {
    Debug.Log("TW : " + iObject);
    _sns.share();
  }
}
