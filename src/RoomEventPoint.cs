// イベント表示用
using UnityEngine;
using System.Collections;

/// <summary>
/// RequireComponent keeps a BoxCollider on every point, and RoomEvent reads that collider's size
/// and center.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class RoomEventPoint : MonoBehaviour {
  public string _eventId;
  public string _imageId;
  
  private RoomEvent mEvent;
  
  public RoomEvent getEvent() {
    return mEvent;
  }

  [ContextMenu("set image")]
  private void debugSetImage() {
    if (_imageId == null || _imageId == string.Empty) {
      _imageId = gameObject.name;
    }
    GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("___Debug/Textures/RoomEvents/" + _imageId);
  }
  
  /// <summary>
  /// Spawns the shared _RoomEvent prefab and names it _eventId, so the name fallback in RoomEvent
  /// yields this id; the point itself is left for the caller to destroy.
  /// </summary>
  public IEnumerator initializeAsync(Sc03Main iSceneCtrl) {
    if (_eventId == null || _eventId == string.Empty) {
      _eventId = gameObject.name;
    }
    GameObject aInstance = Instantiate(Resources.Load<GameObject>("Sc03Main/RoomEvents/_RoomEvent")) as GameObject;
    aInstance.name = _eventId;
    mEvent = aInstance.GetComponent<RoomEvent>();
    yield return StartCoroutine(mEvent.initializeAsync(iSceneCtrl, transform, _imageId));
  }

  /// <summary>
  /// Synchronous variant that returns the new RoomEvent instead of storing it in mEvent, then
  /// destroys this point.
  /// </summary>
  public RoomEvent initialize(Sc03Main iSceneCtrl) {
    if (_eventId == null || _eventId == string.Empty) {
      _eventId = gameObject.name;
    }
    GameObject aInstance = Instantiate(Resources.Load<GameObject>("Sc03Main/RoomEvents/_RoomEvent")) as GameObject;
    aInstance.name = _eventId;
    RoomEvent aRoomEvent = aInstance.GetComponent<RoomEvent>();
    aRoomEvent.initialize(iSceneCtrl, transform, _imageId);
    Destroy(gameObject);
    return aRoomEvent;
  }
}
