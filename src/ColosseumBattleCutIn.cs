/*
 * Runs one round's reveal behind the CutOut overlay. It reads the player's weapon for the current
 * round from the layout, opens that piece on the table and plays the player's cut-in, then does
 * the same for the rival. Any aura effects come next, and the battle is told the cut-in is over
 * through CutInProcess(false). Every delay is a WaitForSeconds, so it runs faster at a higher
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class ColosseumBattleCutIn : MonoBehaviour
{
    public ColosseumPlayerCutIn My;
    public ColosseumPlayerCutIn Rival;

    public Color[] FrameColor;

    public GameObject CutOut;

    public void Init()
    {
        My.Init();
        Rival.Init();
    }

    public void Process()
    {
        // Returns once the coroutine reaches its first wait, so the caller must not expect the
        // reveal to be finished; the end is only signalled through CutInProcess(false).
        StartCoroutine(_Process());
    }

    private IEnumerator _Process()
    {
        CutOut.SetActive(true);

        // The round number indexes both the layout and the table's pieces, so the layout needs an
        // entry for every round that is played.
        My.Weapon = My.playerData.layout[CommonLib.Singleton<ColosseumBase>.Instance.Battle.round];
        CommonLib.Singleton<ColosseumBase>.Instance.Battle.Table.My.OpenPiece(CommonLib.Singleton<ColosseumBase>.Instance.Battle.round, My.Weapon);
        yield return new WaitForSeconds(0.3f);
        My.Process();

        yield return new WaitForSeconds(0.7f);

        Rival.Weapon = Rival.playerData.layout[CommonLib.Singleton<ColosseumBase>.Instance.Battle.round];
        CommonLib.Singleton<ColosseumBase>.Instance.Battle.Table.Rival.OpenPiece(CommonLib.Singleton<ColosseumBase>.Instance.Battle.round, Rival.Weapon);
        yield return new WaitForSeconds(0.3f);
        Rival.Process();

        yield return new WaitForSeconds(1.0f);

        bool auraFlg = false;

        if (My.CheckAura())
        {
            My.EffectAura.Tween(true);
            CommonLib.Singleton<ColosseumBase>.Instance.Battle.Table.My.glidList[CommonLib.Singleton<ColosseumBase>.Instance.Battle.round].ForceParticle();
            auraFlg = true;
            CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.MagicWind, 1, 0f);
        }

        if (Rival.CheckAura())
        {
            Rival.EffectAura.Tween(true);
            CommonLib.Singleton<ColosseumBase>.Instance.Battle.Table.Rival.glidList[CommonLib.Singleton<ColosseumBase>.Instance.Battle.round].ForceParticle();
            auraFlg = true;
            CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.MagicWind, 1, 0f);
        }

        // Without aura the waits add up to 0.3 + 0.7 + 0.3 + 1.0 + 0.2 = 2.5 s, and an aura adds
        // 1.7 s. Both auras are hidden even when only one was shown, because Tween(false) only
        // disables and hides.
        if (auraFlg)
        {
            yield return new WaitForSeconds(1.5f);
            My.EffectAura.Tween(false);
            Rival.EffectAura.Tween(false);
            yield return new WaitForSeconds(0.2f);
        }

        My.End();
        Rival.End();

        CommonLib.Singleton<ColosseumBase>.Instance.Battle.CutInProcess(false);

        yield return new WaitForSeconds(0.2f);
        CutOut.SetActive(false);
    }
}
