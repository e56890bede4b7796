/*
 * Passes Init, entry and exit movement to both player UIs, and holds the frame colours and flag
 * materials that other components index.
 */
using UnityEngine;

public class ColosseumBattleUI : MonoBehaviour
{
    public ColosseumPlayerUI My;
    public ColosseumPlayerUI Rival;

    public Color[] FrameColor;
    public Material[] FlagMaterial;

    public void Init()
    {
        My.Init();
        Rival.Init();
    }

    public void InitMove()
    {
        My.InitMove();
        Rival.InitMove();
    }

    public void EndMove()
    {
        My.EndMove();
        Rival.EndMove();
    }
}
