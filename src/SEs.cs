/// <summary>
/// Sound rows: play looks up a row's file name and plays it through SoundManager.
/// </summary>
public class SEs : XMLTable<SEs, SE>
{
	public void play( string iID )
	{
		SoundManager.GetInstance().PlaySE( Get( iID ).FileName );
	}
}
