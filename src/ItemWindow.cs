using UnityEngine;

/// <summary>
/// The held items. A tap on a box with an item selects it, and a second tap deselects it. The
/// held items are saved by box index; the selection is not.
/// </summary>
public class ItemWindow : ButtonGroup, ISaveLoad {
  private const string PREFIX = "Item";

  public ItemBox[] _itemBoxes;
  public ItemBox   _selectItemBox;

  public override void Tapped(TapBehaviour iTapBehaviour) {
    base.Tapped(iTapBehaviour);
    ItemBox aBox = iTapBehaviour.GetComponent<ItemBox>();
    _selectItemBox = (aBox == _selectItemBox || aBox._item == null) ? null : aBox;
  }

  /// <summary>
  /// The item goes into the first empty box. With every box full it is not held.
  /// </summary>
  public void addItem(string iItemID) {
    ItemBox aBox = findBox(null);
    if (aBox != null) {
      aBox.setItem(Items.GetInstance().GetItem(iItemID));
    }
  }

  public void releaseItem(string iItemID) {
    ItemBox aBox = findBox(iItemID);
    if (aBox == null) return;
    if (aBox == _selectItemBox) _selectItemBox = null;
    aBox.setItem(null);
  }

  /// <summary>
  /// The selected item becomes iItemID and stays selected.
  /// </summary>
  public void changeItem(string iItemID) {
    if (_selectItemBox != null) {
      _selectItemBox.setItem(Items.GetInstance().GetItem(iItemID));
    }
  }

  /// <summary>
  /// The first box holding iItemID; with null, the first empty box.
  /// </summary>
  private ItemBox findBox(string iItemID) {
    foreach (ItemBox aBox in _itemBoxes) {
      if ((aBox._item == null ? null : aBox._item.StringID) == iItemID) return aBox;
    }
    return null;
  }

  public void save(SaveData iSaveData) {
    for (int i = 0; i < _itemBoxes.Length; i++) {
      iSaveData.set(PREFIX, i.ToString(), _itemBoxes[i]._item == null ? string.Empty : _itemBoxes[i]._item.StringID);
    }
  }

  public void load(SaveData iSaveData) {
    for (int i = 0; i < _itemBoxes.Length; i++) {
      _itemBoxes[i].setItem(Items.GetInstance().GetItem(iSaveData.get(PREFIX, i.ToString(), string.Empty)));
    }
  }
}
