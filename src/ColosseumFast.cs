/*
 * Cycles the global Time.timeScale through the three Speed values and shows a blinking marker
 * whenever it is above normal. This speeds up every scaled wait and animation in the battle.
 */
using UnityEngine;

public class ColosseumFast : MonoBehaviour
{
    [SerializeField]
    private UILabel labelFast;
    [SerializeField]
    private TweenAlpha tweenAlpha;

    public float[] Speed = new float[] { 1f, 2f, 4f };

    public void Init()
    {
        Normal();
    }

    public void Change()
    {
        CommonLib.Singleton<ColosseumAudio>.Instance.PlaySe(AudioManager.SE.Touch);

        // The check compares the current timeScale, so any value that is not in Speed, for example
        // one set elsewhere, goes back to Normal. The normal order is 1 → 2 → 4 → 1.
        if (Time.timeScale == Speed[0])
        {
            Fast();
        }
        else if (Time.timeScale == Speed[1])
        {
            Faster();
        }
        else
        {
            Normal();
        }
    }

    public void Normal()
    {
        Time.timeScale = Speed[0];
        tweenAlpha.enabled = false;
        tweenAlpha.gameObject.SetActive(false);
        // The label shows the multiplier, for example ×2 for Speed[1].
        labelFast.text = "×" + Speed[0];
    }

    public void Fast()
    {
        Time.timeScale = Speed[1];
        tweenAlpha.gameObject.SetActive(true);
        tweenAlpha.ResetToBeginning();
        tweenAlpha.Play(true);
        labelFast.text = "×" + Speed[1];
    }

    public void Faster()
    {
        Time.timeScale = Speed[2];
        tweenAlpha.gameObject.SetActive(true);
        tweenAlpha.ResetToBeginning();
        tweenAlpha.Play(true);
        labelFast.text = "×" + Speed[2];
    }
}
