/// <summary>
/// A sound row: its id and the file name that SEs.play plays.
/// </summary>
public class SE : IIdentifiable<string>
{
	public string StringID;
	public string FileName;

	public string getID()
	{
		return StringID;
	}
}
