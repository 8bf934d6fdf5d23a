/*
 * Message window for the main scene that pairs text with one optional attachment: a loaded image,
 * an ItemView prefab chosen by item id, an EventView prefab chosen by the event's EventID, or
 * yes/no choice buttons. While an EventView is open, every other open call returns early until
 * close destroys it. openChoices closes first, so no view remains beside the buttons. The Yes
 * button acts only for three specific choice events, while No and the close controls just close
 * the window.
 */
using UnityEngine;

public class TextWindow : MonoBehaviour {
  public SpriteRenderer _image;
  public GameObject _event;
  public TextMesh _text;
  public GameObject _btnYes;
  public GameObject _btnNo;
  public GameObject _downArrow;
  
  private ItemView mItemView;
  public EventView mEventView;
  private Sc03Main mSceneCtrl;
  private Event mChoiceEvent;


  public void initialize(Sc03Main iSceneCtrl) {
    mSceneCtrl = iSceneCtrl;
    _image.sprite = null;
    _image.gameObject.SetActive(false);
    _text.text = string.Empty;
    _downArrow.SetActive(false);
    hideButtons();
  }
  
  public string openedItemId() {
    if (mItemView != null) return mItemView._itemID;
    return string.Empty;
  }

  public void reload() {
    if (mItemView != null) mItemView.reload();
    if (mEventView != null) mEventView.reload();
  }
  
  public void open(string iMessage, string iImagePath) {
    gameObject.SetActive(true);
    _text.text = iMessage;
    if (iImagePath != null && iImagePath != string.Empty) {
      _image.gameObject.SetActive(true);
      StartCoroutine(MainCtrl.GetInstance().loadSprite(iImagePath, _image));
    } else {
      _image.gameObject.SetActive(false);
    }
  }
  
  public void open(string iMessage, Item iItem) {
    // While an event view is open, item messages are ignored rather than replacing it.
    if (mEventView != null) {
      return;
    }
    // Only one item view exists at a time; the previous one is destroyed before a new prefab is
    // spawned.
    if ( mItemView != null) {
      Destroy(mItemView.gameObject);
    }
    gameObject.SetActive(true);
    _text.text = iMessage;
    _image.gameObject.SetActive(false);
    if (iItem != null && iItem.StringID != null && iItem.StringID != string.Empty) {
      GameObject aEventObj = Instantiate(Resources.Load<GameObject>("Sc03Main/ItemViews/" + iItem.StringID)) as GameObject;
      aEventObj.transform.position = _event.transform.position;
      mItemView = aEventObj.GetComponent<ItemView>();
      mItemView.initialize(mSceneCtrl, iItem);
    }
  }

  public void open(string iMessage, Event iEvent) {
    if (mEventView != null) {
      return;
    }
    gameObject.SetActive(true);
    _downArrow.SetActive(true);
    _text.text = iMessage;
    if (iEvent != null && iEvent.StringID != null && iEvent.StringID != string.Empty) {
      // The prefab name comes from EventID; the down arrow shown above lets the player close the
      // window through actionDownArrow.
      GameObject aEventObj = Instantiate(Resources.Load<GameObject>("Sc03Main/EventViews/" + iEvent.EventID)) as GameObject;
      mEventView = aEventObj.GetComponent<EventView>();
      mEventView.initialize(mSceneCtrl, iEvent);
    }
  }

  public void openChoices(string iMessage, Event iEvent) {
    if (mEventView != null) {
      return;
    }
    close();
    showButtons();
    gameObject.SetActive(true);
    _text.text = iMessage;
    _image.gameObject.SetActive(false);
    mChoiceEvent = iEvent;
  }
  
  /// <summary>
  /// Destroy is deferred to the end of the frame, and after that Unity compares the destroyed views
  /// as null, which lets later open calls pass their event-view check again.
  /// </summary>
  public void close() {
    gameObject.SetActive(false);
    _downArrow.SetActive(false);
    if (mItemView != null) {
      Destroy(mItemView.gameObject);
    }
    if (mEventView != null) {
      Destroy(mEventView.gameObject);
    }
    hideButtons();
    mChoiceEvent = null;
  }
  
  private void showButtons() {
    _btnYes.SetActive(true);
    _btnNo.SetActive(true);
  }
  
  private void hideButtons() {
    _btnYes.SetActive(false);
    _btnNo.SetActive(false);
  }
  
  private void actionBtnClose(GameObject iObject) {
    close();
  }
  
  private void actionTapItem(GameObject iObject) {
    Debug.Log("Tap : " + mSceneCtrl._itemWindow._selectItemBox._item.StringID);
  }
  
  /// <summary>
  /// mChoiceEvent is set only by openChoices, which is the only path that shows these buttons. The
  /// game-over branch leaves the window open, and any other choice id does nothing.
  /// </summary>
  private void actionBtnYes(GameObject iObject) {
    Debug.Log("Yse : " + iObject, iObject);
    if (mChoiceEvent.StringID == "event58") {
      close();
      mSceneCtrl.changeGameClear();
    } else if (mChoiceEvent.StringID == "event67") {
      Debug.Log("GameOver...");
      mSceneCtrl.changeGameOver();
    } else if (mChoiceEvent.StringID == "event999") {
      close();
      mSceneCtrl.changeTrueClear();
    }
  }
  
  private void actionBtnNo(GameObject iObject) {
    Debug.Log("No : " + iObject, iObject);
    close();
  }
  
  private void actionDownArrow(GameObject iObject) {
    close();
  }
}
