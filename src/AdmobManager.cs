/// <summary>
/// Ad settings: in test mode every request names the test device.
/// </summary>
public class AdmobManager : SingletonMonoBehaviour<AdmobManager>
{
	public bool   _TestMode;
	public string _TestDeviceId;
}
