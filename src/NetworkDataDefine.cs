/// <summary>
/// Two groups of static integer constants counting from zero: four in the weapon group (0–3) and
/// five in the status group (0–4).
/// </summary>
public class NetworkDataDefine
{
#region Weapon
	public static int WEAPON_DATA_ID = 0;
	public static int WEAPON_DATA_LEVEL = 1;
	public static int WEAPON_DATA_ENCHANT_ID = 2;
	public static int WEAPON_DATA_ADD_LIMIT = 3;
#endregion
#region　ステータスデータ
	public static int STATUS_DATA_ATK = 0;
	public static int STATUS_DATA_DEF = 1;
	public static int STATUS_DATA_MAT = 2;
	public static int STATUS_DATA_MDF = 3;
	public static int STATUS_DATA_SPD = 4;
#endregion
}
