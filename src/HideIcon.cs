/// <summary>
/// Shows or hides its object once at Start, following the map_photo_ setting.
/// </summary>
public class HideIcon : UnityEngine.MonoBehaviour
{
	public HideIcon()
	{
	}

	private void Start()
	{
		base.gameObject.SetActive(Common.Instance().setting.map_photo_);
	}
}
