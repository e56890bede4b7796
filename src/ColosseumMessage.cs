/*
 * Shows short battle messages such as attack or guard. After a 0.5 s delay the sprite pops up to
 * 1.7 scale, holds, and then folds flat again.
 */
using UnityEngine;
using System.Collections;

public class ColosseumMessage : MonoBehaviour
{
    [SerializeField]
    private UISprite MessageSprite;

    /// <summary>
    /// Indexed by the Message value, so the order of this list must match the enum.
    /// </summary>
    private string[] MessageName = new string[] { 
        "colosseum_attack",
        "colosseum_critical",
        "colosseum_guard",
        "colosseum_miss",
        "colosseum_hit"
    };
    public enum Message
    {
        Attack = 0,
        Criticlle = 1,
        Guard = 2,
        Miss = 3,
        Hit = 4
    };

    public void Init()
    {
        // A y scale of 0 keeps the sprite flat, and so invisible, until a message plays.
        MessageSprite.transform.localScale = new Vector3(1, 0, 1);
    }

    public void ChangeMessage(ColosseumMessage.Message _message)
    {
        StartCoroutine(_ChangeMessage(_message));
    }

    private IEnumerator _ChangeMessage(ColosseumMessage.Message _message)
    {
        yield return new WaitForSeconds(0.5f);
        MessageSprite.spriteName = MessageName[(int)_message];
        MessageSprite.MakePixelPerfect();
        // The scale is reset after MakePixelPerfect, so each pop starts from a flat sprite. One
        // message takes 1.5 s of scaled time from call to fold.
        MessageSprite.gameObject.transform.localScale = new Vector3(1, 0, 1);
        iTween.ScaleTo(MessageSprite.gameObject, iTween.Hash(
            "x", 1.7f,
            "y", 1.7f,
            "time", 0.2f,
            "islocal", true));

        yield return new WaitForSeconds(0.6f);
        iTween.ScaleTo(MessageSprite.gameObject, iTween.Hash(
            "y", 0,
            "time", 0.2f,
            "islocal", true));
    }
}
