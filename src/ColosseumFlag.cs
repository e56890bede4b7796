/*
 * Holds a cloth flag off to its side and slides it in for the battle. The side is set by myFlg:
 * the player's flag sits at -300 and the rival's at 300.
 */
using UnityEngine;

public class ColosseumFlag : MonoBehaviour
{
    [SerializeField]
    private Cloth cloth;
    [SerializeField]
    private SkinnedMeshRenderer skin;

    [SerializeField]
    public bool myFlg = true;

    public void Init()
    {
        // The cloth is disabled while the flag is hidden, so it is not simulated while off screen.
        cloth.enabled = false;
        cloth.gameObject.SetActive(false);

        if (myFlg)
        {
            this.transform.localPosition = new Vector3(-300, 0, -100);

        }
        else
        {
            this.transform.localPosition = new Vector3(300, 0, -100);
        }
    }

    public void InitMove()
    {
        cloth.enabled = true;
        cloth.gameObject.SetActive(true);

        // Moves only x, in local space; the easeOutBack ease goes slightly past 0 before it
        // settles.
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "x", 0,
            "time", 0.3f,
            "islocal", true,
            "EaseType", iTween.EaseType.easeOutBack));
    }

    public void EndMove()
    {
        cloth.enabled = false;
        cloth.gameObject.SetActive(false);
    }

    public void Change(int _index)
    {
        // An index beyond the materials in Battle.UI.FlagMaterial hides the flag instead of
        // changing it.
        if (CommonLib.Singleton<ColosseumBase>.Instance.Battle.UI.FlagMaterial.Length <= _index)
        {
            EndMove();
            return;
        }
        skin.material = CommonLib.Singleton<ColosseumBase>.Instance.Battle.UI.FlagMaterial[_index];

        // A small sideways push keeps the cloth moving after the material is changed.
        cloth.randomAcceleration = new Vector3(0.3f, 0, 0);
    }
}
