/// <summary>
/// Exposes one NGUI label, label_name, and has no behaviour of its own.
/// </summary>
public class CheerResultRow : UnityEngine.MonoBehaviour
{
	public UILabel label_name;

}
