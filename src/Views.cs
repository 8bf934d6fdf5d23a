/// <summary>
/// View rows keyed by id; GetView looks one up through XMLTable.Get.
/// </summary>
public class Views : XMLTable<Views, View>
{
	public View GetView( string iID )
	{
		return Get( iID );
	}
}
