/*
 * Turns one event id into a clickable room object and runs its scripted actions. A point transform
 * supplies the placement, collider shape and material. Initialization then gathers every Event
 * whose StringID equals this object's id, loads its sprite, and shows or hides the object from the
 * lock state of the first gathered event. occEvent walks the gathered events in order and skips
 * any whose trigger-event or selected-item conditions fail. For each event that passes, it plays
 * the sound, dispatches on the RoomEventType to the scene controller, and then asks the scene to
 * reload its view. reload repeats the gathering and visibility step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RoomEvent : MonoBehaviour {
  /// <summary>
  /// Id that selects events by StringID; when left empty it is derived from the GameObject name on
  /// the first load.
  /// </summary>
  public string _eventId;
  /// <summary>
  /// Every event whose StringID matches _eventId, in the order the Events store returns them;
  /// rebuilt on each load, and element 0 alone decides visibility.
  /// </summary>
  public Event[] _events;
  
  /// <summary>
  /// Scene controller that occEvent sends every action to; it is assigned at the end of
  /// initialization, so occEvent must not run before that.
  /// </summary>
  protected Sc03Main pSceneCtrl;
  
  private BoxCollider   mCollider;
  private SpriteRenderer mImage;
  
  /// <summary>
  /// Optional sprite name that takes the place of _eventId when the texture path is built.
  /// </summary>
  private string mImageId;

  /// <summary>
  /// Coroutine form of initialize with the same steps, except that it waits for the event data and
  /// sprite to finish loading before it sets visibility and the scene controller.
  /// </summary>
  public IEnumerator initializeAsync(Sc03Main iSceneCtrl, Transform iPoint, string iImageId = "") {
    mImageId = iImageId;
    mCollider = this.GetComponent<BoxCollider>();
    mImage    = this.GetComponent<SpriteRenderer>();
    if (iPoint != null) {
      this.transform.position    = iPoint.position;
      this.transform.eulerAngles = iPoint.eulerAngles;
      this.transform.parent      = iPoint.parent;
      this.transform.localScale  = iPoint.localScale;

      // The point must carry a BoxCollider; its size and center are copied so the clickable area
      // matches the point even when this prefab had no collider of its own.
      BoxCollider aPointCollider = iPoint.GetComponent<BoxCollider>();
      if (mCollider == null) {
        mCollider = this.gameObject.AddComponent<BoxCollider>();
      }
      mCollider.size   = aPointCollider.size;
      mCollider.center = aPointCollider.center;

      // The material is replaced only when the point has a SpriteRenderer; otherwise the prefab
      // keeps its own material.
      if (iPoint.GetComponent<SpriteRenderer>() != null) {
        mImage.material = iPoint.GetComponent<SpriteRenderer>().material;
      }
    }

    yield return StartCoroutine(loadEventDataAsync());

    // A locked first event hides the sprite and disables the collider, so taps cannot reach
    // occEvent.
    if (!_events[0].IsLocked) {
      mCollider.enabled    = true;
      mImage.GetComponent<Renderer>().enabled = true;
    }
    else {
      mCollider.enabled    = false;
      mImage.GetComponent<Renderer>().enabled = false;
    }

    this.pSceneCtrl = iSceneCtrl;

    yield return 0;
  }

  /// <summary>
  /// Synchronous initialization; the sprite load started inside loadEventData is not awaited, so
  /// the image can appear some frames after this returns.
  /// </summary>
  public void initialize(Sc03Main iSceneCtrl, Transform iPoint, string iImageId = "") {
    mImageId = iImageId;
    mCollider = this.GetComponent<BoxCollider>();
    mImage    = this.GetComponent<SpriteRenderer>();
    if (iPoint != null) {
      this.transform.position    = iPoint.position;
      this.transform.eulerAngles = iPoint.eulerAngles;
      this.transform.parent      = iPoint.parent;
      this.transform.localScale  = iPoint.localScale;

      BoxCollider aPointCollider = iPoint.GetComponent<BoxCollider>();
      if (mCollider == null) {
        mCollider = this.gameObject.AddComponent<BoxCollider>();
      }
      mCollider.size   = aPointCollider.size;
      mCollider.center = aPointCollider.center;

      if (iPoint.GetComponent<SpriteRenderer>() != null) {
        mImage.material = iPoint.GetComponent<SpriteRenderer>().material;
      }
    }

    loadEventData();

    if (!_events[0].IsLocked) {
      mCollider.enabled    = true;
      mImage.GetComponent<Renderer>().enabled = true;
    }
    else {
      mCollider.enabled    = false;
      mImage.GetComponent<Renderer>().enabled = false;
    }

    this.pSceneCtrl = iSceneCtrl;
  }

  /// <summary>
  /// Re-reads the event list and reapplies the lock-driven visibility; unlike initialize it
  /// tolerates an empty list and missing components, and leaves visibility unchanged when no event
  /// matches.
  /// </summary>
  public virtual void reload() {
    loadEventData();
    if (_events != null && _events.Length > 0 ) {
      if (!_events[0].IsLocked) {
        if (mCollider != null) mCollider.enabled    = true;
        if (mImage    != null) mImage.GetComponent<Renderer>().enabled = true;
      }
      else {
        if (mCollider != null) mCollider.enabled    = false;
        if (mImage    != null) mImage.GetComponent<Renderer>().enabled = false;
      }
    }
  }
  
  protected IEnumerator loadEventDataAsync() {
    // Name fallback: a clone named "door(Clone)" yields "door", because everything from the first
    // "(" onward is dropped.
    if (_eventId == string.Empty || _eventId == null) {
      if (gameObject.name.Contains("(")) {
        _eventId = gameObject.name.Remove(gameObject.name.IndexOf("("));
      }
      else {
        _eventId = gameObject.name;
      }
    }
    // Linear scan of the whole event table; the result keeps the table order, which is also the
    // order in which occEvent later runs them.
    Event[] aAllEvents = Events.GetInstance().GetEvents();

    List<Event> aEvents = new List<Event>();
    
    foreach (Event aEvent in aAllEvents) {
      if (aEvent.StringID == this._eventId) {
        aEvents.Add(aEvent);
      }
    }
    this._events = aEvents.ToArray();
    
    // The sprite path is Textures/RoomEvents/<id>.png, using mImageId when it is given and the
    // event id otherwise.
    if (mImageId == string.Empty || mImageId == null) {
      yield return StartCoroutine(MainCtrl.GetInstance().loadSprite("Textures/RoomEvents/" + _eventId + ".png", mImage));
    }
    else {
      yield return StartCoroutine(MainCtrl.GetInstance().loadSprite("Textures/RoomEvents/" + mImageId + ".png", mImage));
    }
  }
  
  /// <summary>
  /// Same lookup as loadEventDataAsync, but the sprite coroutine is only started and not awaited.
  /// </summary>
  protected void loadEventData() {
    if (_eventId == string.Empty || _eventId == null) {
      if (gameObject.name.Contains("(")) {
        _eventId = gameObject.name.Remove(gameObject.name.IndexOf("("));
      }
      else {
        _eventId = gameObject.name;
      }
    }
    Event[] aAllEvents = Events.GetInstance().GetEvents();

    List<Event> aEvents = new List<Event>();
    
    foreach (Event aEvent in aAllEvents) {
      if (aEvent.StringID == this._eventId) {
        aEvents.Add(aEvent);
      }
    }
    this._events = aEvents.ToArray();
    
    if (mImageId == string.Empty || mImageId == null) {
      StartCoroutine(MainCtrl.GetInstance().loadSprite("Textures/RoomEvents/" + _eventId + ".png", mImage));
    }
    else {
      StartCoroutine(MainCtrl.GetInstance().loadSprite("Textures/RoomEvents/" + mImageId + ".png", mImage));
    }
  }
  
  /// <summary>
  /// Runs every matching event whose conditions hold, so one tap can chain several actions in array
  /// order; the scene view is reloaded once after the whole pass, even when no event ran.
  /// </summary>
  public void occEvent(){
    foreach (Event aEvent in _events) {
      // TriggerEventID is a comma-terminated list such as "event3,event5,". The comma count gives
      // the number of ids, so that list needs two checks, and an id with no trailing comma is
      // never counted or checked.
      if (aEvent.TriggerEventID != null && aEvent.TriggerEventID != string.Empty) {
        // 複数のイベントの発生条件をチェック
        int aEventTriggerEventCnt = aEvent.TriggerEventID.Length - aEvent.TriggerEventID.Replace(",",string.Empty).Length;
        string aEventTriggerEventId = aEvent.TriggerEventID;
        string[] aEventTriggerEventIDs = new string[aEventTriggerEventCnt];
        // A "!" anywhere in the list inverts the whole check. Without it the listed events must be
        // locked; with it they must all be unlocked.
        if (aEventTriggerEventId.Contains("!")) {
          aEventTriggerEventId = aEventTriggerEventId.Replace("!", string.Empty);
        }
        // Each pass cuts the text before the first comma as the next id, checks its lock state,
        // then removes that id and its comma from the remaining text. A passing id decrements the
        // counter, and the first failing id breaks out with the counter still above zero. For
        // "event3,event5," with both ids passing, the counter goes 2 → 1 → 0, so the event runs.
        for (int i = 0; i < aEventTriggerEventIDs.Length; i++) {
          aEventTriggerEventIDs[i] = aEventTriggerEventId.Remove(aEventTriggerEventId.IndexOf(","));
          if (Events.GetInstance().GetEvent(aEventTriggerEventIDs[i]).IsLocked == aEvent.TriggerEventID.Contains("!")) {
            break;  // イベント発生条件不一致
          }
          aEventTriggerEventCnt--;
          aEventTriggerEventId  = aEventTriggerEventId.Replace(aEventTriggerEventIDs[i] + ",", string.Empty);
        }
        Debug.Log(aEvent.StringID + " : trigger cnt : " + aEventTriggerEventCnt);
        // A leftover count means a listed id failed, so this event is skipped while later events
        // in the list are still tried.
        if (aEventTriggerEventCnt > 0) {
          continue; // イベント発生条件不一致
        }
      }
      // Item condition against the item currently selected in the item window: a plain id requires
      // exactly that item to be selected, while "!id" requires that it is not selected, and having
      // nothing selected also passes.
      if (aEvent.TriggerItemID != null && aEvent.TriggerItemID != string.Empty
          && (   ( !aEvent.TriggerItemID.Contains("!") && (pSceneCtrl._itemWindow._selectItemBox == null || pSceneCtrl._itemWindow._selectItemBox._item == null 
                                                           || aEvent.TriggerItemID != pSceneCtrl._itemWindow._selectItemBox._item.StringID) )
              || ( aEvent.TriggerItemID.Contains("!") && pSceneCtrl._itemWindow._selectItemBox != null && pSceneCtrl._itemWindow._selectItemBox._item != null
                 && aEvent.TriggerItemID.Replace("!", string.Empty) == pSceneCtrl._itemWindow._selectItemBox._item.StringID )
              )
         ) {
        continue;
      }

      // The sound plays before the action, and it plays even when the type parses to Null.
      if (aEvent.SEID != null && aEvent.SEID != string.Empty) {
        SEs.GetInstance().play(aEvent.SEID);
      }
      // Types are matched by name; Null, produced from an empty type string, falls through the
      // switch with no action.
      switch (parseRoomEventType(aEvent.RoomEventType)) {
        case RoomEventType.ChangeViewZoomIn:
        Debug.Log("ChangeViewZoomIn");
        // Zooming in passes this object's world position as the focus, while zooming out passes
        // Vector3.zero.
        pSceneCtrl.changeViewZoom(this.transform.position, aEvent.ViewID, true);
        break;
        
        case RoomEventType.ChangeViewZoomOut:
        Debug.Log("ChangeViewZoomOut");
        pSceneCtrl.changeViewZoom(Vector3.zero, aEvent.ViewID, false);
        break;
        
        case RoomEventType.ChangeViewSimple:
        Debug.Log("ChangeViewSimple");
        pSceneCtrl.changeViewSimple(aEvent.ViewID);
        pSceneCtrl.closeTextWindow();
        break;
        
        case RoomEventType.GetItem:
        Debug.Log("GetItem : " + aEvent.ItemID);
        // The text window opens with the item before the item is added to the inventory.
        Item aItem = Items.GetInstance().GetItem(aEvent.ItemID);
        pSceneCtrl.openTextWindow(aEvent.getMessage(), aItem);
        pSceneCtrl.getItem(aEvent.ItemID);
        break;
        
        case RoomEventType.ReleaseItem:
        Debug.Log("ReleaseItem");
        pSceneCtrl.releaseItem(aEvent.ItemID);
        break;
        
        case RoomEventType.LockEvent:
        Debug.Log("LockEvent : " + aEvent.EventID);
        // Targets the event named by EventID, which can belong to another room object; whether
        // that object shows is decided when it next reloads.
        Events.GetInstance().GetEvent(aEvent.EventID).setLock(true);
        break;
        
        case RoomEventType.UnlockEvent:
        Debug.Log("UnlockEvent : " + aEvent.EventID);
        Events.GetInstance().GetEvent(aEvent.EventID).setLock(false);
        break;
        
        case RoomEventType.OpenText:
        Debug.Log("OpenText : " + aEvent.getMessage());
        pSceneCtrl.openTextWindow(aEvent.getMessage(), string.Empty);
        break;
        
        case RoomEventType.CloseText:
        Debug.Log("CloseText");
        pSceneCtrl.closeTextWindow();
        break;

        case RoomEventType.ChangeItem:
        Debug.Log("ChangeItem : " + aEvent.ItemID);
        pSceneCtrl.changeItem(aEvent.ItemID);
        break;
        case RoomEventType.OpenEvent:
        Debug.Log("OpenEvent : " + aEvent.EventID);
        // OpenEvent and OpenChoices hand the whole event to the scene together with its message.
        pSceneCtrl.openEventWindow(aEvent.getMessage(), aEvent);
        break;
        case RoomEventType.OpenChoices:
        Debug.Log("OpenChoices : " + aEvent.StringID);
        pSceneCtrl.openChoices(aEvent.getMessage(), aEvent);
        break;
      }
    }
    pSceneCtrl.reloadView();
  }
  
  /// <summary>
  /// Enum.Parse needs the exact member name, so the data must use these spellings; an unrecognised
  /// non-empty name throws instead of becoming Null.
  /// </summary>
  private RoomEventType parseRoomEventType(string iStr) {
    if (iStr != null && iStr != string.Empty) {
      return (RoomEventType)Enum.Parse(typeof(RoomEventType), iStr);
    }
    return RoomEventType.Null;
  }

  /// <summary>
  /// Tap handler: logs the tapped object with this object as context, then runs occEvent.
  /// </summary>
  private void actionBtnRoomEvent(GameObject iObject) {
    Debug.Log(iObject, gameObject);
    occEvent();
  }
  
  [System.Serializable]
  public enum RoomEventType {
    ChangeViewZoomIn = 0,
    ChangeViewZoomOut,
    ChangeViewSimple,
    GetItem,
    ReleaseItem,
    LockEvent,
    UnlockEvent,
    OpenText,
    CloseText,
    ChangeItem,
    OpenEvent,
    OpenChoices,
    Null,
  }


  [System.Serializable]
  public struct EventTarget {
    public GameObject _resNextRoomView;
    public string     _getRoomItemId;
    public string     _releaseRoomItemId;
    public RoomEvent  _resUnlockRoomEvent;
    public RoomEventPoint _unlockEventPoint;
    public string     _openText;
  }
}
