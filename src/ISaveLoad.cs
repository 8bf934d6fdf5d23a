/// <summary>
/// Progress that SaveData writes on save and reads back on load.
/// </summary>
public interface ISaveLoad
{
	void save( SaveData iSaveData );
	void load( SaveData iSaveData );
}
