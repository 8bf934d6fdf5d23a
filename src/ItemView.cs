/// <summary>
/// The close-up of an item that the text window opens: a view with its own hotspots.
/// </summary>
public class ItemView : RoomView {
  public string _itemID;

  public void initialize(Sc03Main iSceneCtrl, Item iItem) {
    _itemID = iItem.StringID;
    initialize(iSceneCtrl);
  }
}
