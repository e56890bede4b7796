/// <summary>
/// Tutorial keys as the shop names them. The numbers are the save slots of
/// SaveDataManager.TUTORIAL_TYPE, one for each tutorial navigator.
/// </summary>
public class ExcelData_Tutorial
{
	public enum TutorialType
	{
		TUTORIAL_SHOP = (int)SaveDataManager.TUTORIAL_TYPE.SHOP,
	}
}
