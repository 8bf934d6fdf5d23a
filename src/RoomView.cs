/*
 * Holds one room view and its event points. On initialization it replaces each point with a live
 * RoomEvent and loads the view's background sprite from the View record found by _viewId.
 */
using UnityEngine;
using System.Collections;

public class RoomView : MonoBehaviour {
  public string _viewId;
  public RoomEventPoint[] _eventPoints;
  public RoomEvent[]      _events;

  private Sc03Main mSceneCtrl;
  private SpriteRenderer mRenderer;

  private View mView;
  /// <summary>
  /// The getter re-fetches from Views on every read, so any value given to the setter is replaced
  /// at the next read.
  /// </summary>
  public View _view {
    get {
      mView = Views.GetInstance().GetView(_viewId);
      return mView;
    }
    set {
      mView = value; 
    }
  }

  [ContextMenu("set image")]
  private void debugSetImage() {
    if (_viewId == null || _viewId == string.Empty) {
      _viewId = gameObject.name;
    }
    GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("___Debug/Textures/RoomViews/" + _viewId);
  }

  [ContextMenu("revert image")]
  private void debugRevertImage() {
    GetComponent<SpriteRenderer>().sprite = null;
  }

  [ContextMenu("set event points")]
  private void setEventPoints() {
    _eventPoints = GetComponentsInChildren<RoomEventPoint>();
  }
  
  /// <summary>
  /// Points are converted one at a time, each waiting for its RoomEvent to finish loading. The
  /// point objects are then destroyed and the array cleared, which leaves _events as the only list.
  /// </summary>
  public IEnumerator initializeAsync(Sc03Main iSceneCtrl) {
    mSceneCtrl = iSceneCtrl;
    mRenderer = GetComponent<SpriteRenderer>();
    
    if (_viewId == null || _viewId == string.Empty) {
      _viewId = gameObject.name;
    }
    _events = new RoomEvent[_eventPoints.Length];
    for (int i = 0; i < _events.Length; i++) {
      yield return StartCoroutine(_eventPoints[i].initializeAsync(mSceneCtrl));
      _events[i]  = _eventPoints[i].getEvent();
      Destroy(_eventPoints[i].gameObject);
    }
    _eventPoints = null;
    Debug.Log("_view.ImageName: " + _view.ImageName);
    // The background load runs on MainCtrl's coroutine runner rather than this component's.
    yield return MainCtrl.GetInstance().StartCoroutine(MainCtrl.GetInstance().loadSprite("Textures/RoomViews/" + _view.ImageName, mRenderer));
  }

  public void initialize(Sc03Main iSceneCtrl) {
    mSceneCtrl = iSceneCtrl;
    mRenderer = GetComponent<SpriteRenderer>();
    
    if (_viewId == null || _viewId == string.Empty) {
      _viewId = gameObject.name;
    }
    _events = new RoomEvent[_eventPoints.Length];
    for (int i = 0; i < _events.Length; i++) {
      _events[i] = _eventPoints[i].initialize(mSceneCtrl);
    }
    _eventPoints = null;
    StartCoroutine(MainCtrl.GetInstance().loadSprite("Textures/RoomViews/" + _view.ImageName, mRenderer));
  }

  /// <summary>
  /// Lets every event re-check its lock state, for example after occEvent has changed one.
  /// </summary>
  public void reload() {
    foreach (RoomEvent aEvent in _events) {
      aEvent.reload();
    }
  }
}
