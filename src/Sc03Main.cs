using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The room. Hotspots (RoomEvent) call back here to change the view, hold items, open the text
/// window and end the game. Only the current view is active.
/// </summary>
public class Sc03Main : SceneBase {
  private const float ZOOM_TIME = 0.3f;

  public ItemWindow _itemWindow;
  public TextWindow _textWindow;
  public RoomView[] _views;

  private RoomView mCurrentView;

  /// <summary>
  /// Registers the progress, loading it, and records when the game was first played; Sc02Title
  /// enables Continue by that key.
  /// </summary>
  protected override void Start () {
    base.Start();
    SaveData.GetInstance().addRegister("Events", Events.GetInstance(), true);
    SaveData.GetInstance().addRegister("ItemWindow", _itemWindow, true);
    if (!PlayerPrefs.HasKey("START_TIME")) {
      PlayerPrefs.SetString("START_TIME", DateTime.Now.ToString("o"));
    }
    _textWindow.initialize(this);
    StartCoroutine(initializeViews());
  }

  private IEnumerator initializeViews() {
    foreach (RoomView aView in _views) {
      yield return StartCoroutine(aView.initializeAsync(this));
    }
    changeViewSimple(_views[0]._viewId);
  }

  public void changeViewSimple(string iViewId) {
    foreach (RoomView aView in _views) {
      aView.gameObject.SetActive(aView._viewId == iViewId);
      if (aView._viewId == iViewId) mCurrentView = aView;
    }
  }

  /// <summary>
  /// The new view zooms in from the hotspot's position, or out from twice its size.
  /// </summary>
  public void changeViewZoom(Vector3 iPosition, string iViewId, bool iZoomIn) {
    changeViewSimple(iViewId);
    StartCoroutine(zoomView(mCurrentView.transform, iPosition, iZoomIn ? 0.2f : 2f));
  }

  private IEnumerator zoomView(Transform iView, Vector3 iFrom, float iFromScale) {
    Vector3 aHome = iView.localPosition;
    for (float t = 0f; t < ZOOM_TIME; t += Time.deltaTime) {
      iView.localPosition = Vector3.Lerp(new Vector3(iFrom.x, iFrom.y, aHome.z), aHome, t / ZOOM_TIME);
      iView.localScale    = Vector3.one * Mathf.Lerp(iFromScale, 1f, t / ZOOM_TIME);
      yield return null;
    }
    iView.localPosition = aHome;
    iView.localScale    = Vector3.one;
  }

  public void openTextWindow(string iMessage, Item iItem) {
    _textWindow.open(iMessage, iItem);
  }

  public void openTextWindow(string iMessage, string iImagePath) {
    _textWindow.open(iMessage, iImagePath);
  }

  public void openEventWindow(string iMessage, Event iEvent) {
    _textWindow.open(iMessage, iEvent);
  }

  public void openChoices(string iMessage, Event iEvent) {
    _textWindow.openChoices(iMessage, iEvent);
  }

  public void closeTextWindow() {
    _textWindow.close();
  }

  public void getItem(string iItemID) {
    _itemWindow.addItem(iItemID);
  }

  public void releaseItem(string iItemID) {
    _itemWindow.releaseItem(iItemID);
  }

  public void changeItem(string iItemID) {
    _itemWindow.changeItem(iItemID);
  }

  /// <summary>
  /// Lock states may have changed: every hotspot, in every view and close-up, shows its own again.
  /// </summary>
  public void reloadView() {
    foreach (RoomView aView in _views) {
      aView.reload();
    }
    _textWindow.reload();
  }

  public void changeGameClear() {
    pMainCtrl.loadScene("Sc04GameClear", true, new Color(0, 0, 0, 0));
  }

  public void changeGameOver() {
    AdvertisementManager.GetInstance().showInterstitial(AdInterstitialType.GameOver);
    pMainCtrl.loadScene("Sc05GameOver", true, new Color(0, 0, 0, 0));
  }

  public void changeTrueClear() {
    pMainCtrl.loadScene("Sc07TrueClear", true, new Color(0, 0, 0, 0));
  }
}
