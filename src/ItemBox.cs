using UnityEngine;

/// <summary>
/// One slot of the item window. Its RoomItem shows the held item's picture.
/// </summary>
public class ItemBox : MonoBehaviour {
  public Item     _item;
  public RoomItem _roomItem;

  public void setItem(Item iItem) {
    _item = iItem;
    _roomItem._image.sprite = null;
    if (_item != null) {
      _roomItem.initialize(_item);
    }
  }
}
