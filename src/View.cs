/// <summary>
/// A view row: its id, returned by getID, and an image name.
/// </summary>
public class View : IIdentifiable<string>
{
	public string StringID;
	public string ImageName;

	public string getID()
	{
		return StringID;
	}
}
