/*
 * Shows or hides a layered aura effect. Each sprite is paired by index with an alpha tween and a
 * scale tween, so the two tween arrays need at least as many entries as the sprite array.
 */
using UnityEngine;

public class ColosseumEffectAura : MonoBehaviour
{
    [SerializeField]
    private UISprite[] sprite;
    [SerializeField]
    private TweenAlpha[] tweenAlpha;
    [SerializeField]
    private TweenScale[] tweenScale;
    [SerializeField]
    private TweenAlpha tweenAlphaFrame;

    private bool EffectFlg;
    [SerializeField]
    private bool myFlg = true;

    public void Init()
    {
        Tween(false);
    }

    /// <summary>
    /// Sets every layer to the same sprite, so the aura shows the given weapon.
    /// </summary>
    public void SetWeaponString(string _name)
    {
        for(int i = 0; i < sprite.Length; i++)
        {
            sprite[i].spriteName = _name;
        }
    }

    public void Tween(bool _flg)
    {
        if (_flg)
        {
            for (int i = 0; i < sprite.Length; i++)
            {
                sprite[i].gameObject.SetActive(true);
                // Each layer is reset before it plays, so a second call starts the pulse again
                // from the beginning instead of going on from where it stopped.
                tweenAlpha[i].ResetToBeginning();
                tweenAlpha[i].Play(true);
                tweenScale[i].ResetToBeginning();
                tweenScale[i].Play(true);
            }

            tweenAlphaFrame.gameObject.SetActive(true);
            tweenAlphaFrame.Play(true);
            tweenAlphaFrame.ResetToBeginning();
        }
        else
        {
            // Turns the tweens off before hiding, so no hidden layer keeps changing its alpha or
            // scale.
            tweenAlphaFrame.enabled = false;
            tweenAlphaFrame.gameObject.SetActive(false);
            for (int i = 0; i < sprite.Length; i++)
            {
                tweenAlpha[i].enabled = false;
                tweenScale[i].enabled = false;
                sprite[i].gameObject.SetActive(false);
            }
        }
    }
}
