/// <summary>
/// Two parameterless operations, Import and Export, each returning a bool.
/// </summary>
public interface IXMLImport
{
	bool Import();
	bool Export();
}
