/// <summary>
/// Item rows keyed by id; GetItem looks one up through XMLTable.Get.
/// </summary>
public class Items : XMLTable<Items, Item>
{
	public Item GetItem( string iID )
	{
		return Get( iID );
	}
}
