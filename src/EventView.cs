/// <summary>
/// The close-up of an event that the text window opens: a view with its own hotspots.
/// </summary>
public class EventView : RoomView {

  public void initialize(Sc03Main iSceneCtrl, Event iEvent) {
    initialize(iSceneCtrl);
  }
}
