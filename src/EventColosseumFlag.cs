/*
 * Switches a colosseum display between a solo flag group and a team flag group. Start hides both
 * groups and records each flag's starting local position. ShowSoloFlag shows the solo group and
 * paints every solo flag with the texture at index _team, while ShowTeamFlag shows the team group
 * instead.
 */
using UnityEngine;
using CommonLib;

public class EventColosseumFlag : MonoBehaviour
{
	//--------------------------------------------
	//インスペクタから設定
	//--------------------------------------------
	// ソロ対象
	[SerializeField]
	private GameObject soloObject;
	// チーム対象
	[SerializeField]
	private GameObject teamObject;
	[SerializeField]
	private UITexture[] flagSoloList;
	private Vector3[] flagSoloPos;
	[SerializeField]
	private GameObject[] flagTeamList;
	private Vector3[] flagTeamPos;
	// 反映させるためのテクスチャ
	[SerializeField]
	private Texture[] flagTexture;

	private bool soloFLg;
	// Use this for initialization
	void Start ()
	{
		soloObject.SetActive(false);
		teamObject.SetActive(false);

		flagSoloPos = new Vector3[flagSoloList.Length];
		flagTeamPos = new Vector3[flagTeamList.Length];

		for( int i = 0 ; i < flagSoloList.Length ; i ++ )
		{
			flagSoloPos[i] = flagSoloList[i].transform.localPosition;
		}
		for(int i = 0 ; i < flagTeamList.Length ; i ++ )
		{
			flagTeamPos[i] = flagTeamList[i].transform.localPosition;
		}
	}

	public void ShowSoloFlag(int _team)
	{
		soloFLg = true;
		soloObject.SetActive(true);
		teamObject.SetActive(false);

		for( int i = 0 ; i < flagSoloList.Length ; i ++ )
		{
			// _team indexes flagTexture directly, so it must lie within that array.
			flagSoloList[i].mainTexture = flagTexture[_team];
		}
	}

	public void ShowTeamFlag()
	{
		soloFLg = false;
		soloObject.SetActive(false);
		teamObject.SetActive(true);
	}
}
