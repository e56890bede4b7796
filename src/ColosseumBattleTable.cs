/*
 * Sets up the two player tables, giving each the texture for its side's team from the battle data,
 * and starts their entry movement.
 */
using UnityEngine;

public class ColosseumBattleTable : MonoBehaviour
{
    public ColosseumPlayerTable My;
    public ColosseumPlayerTable Rival;

    public void Init()
    {
        My.Init();
        // Needs Battle.MyData and Battle.RivalData to be filled in before Init is called.
        My.SetTableTexture(CommonLib.Singleton<ColosseumBase>.Instance.Battle.MyData.team);

        Rival.Init();
        Rival.SetTableTexture(CommonLib.Singleton<ColosseumBase>.Instance.Battle.RivalData.team);
    }

    public void InitMove()
    {
        My.InitMove();
        Rival.InitMove();
    }
}
