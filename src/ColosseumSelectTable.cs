/*
 * Sets the table texture for the saved team code and gives each cell its Init and Reset.
 * CheckNearGlid picks the cell whose piece is nearest a dragged object.
 */
using UnityEngine;

public class ColosseumSelectTable : MonoBehaviour
{
    [SerializeField]
    private UITexture TableTaxture = null;

    [SerializeField]
    private Texture[] TableTextureList = null;

    public ColosseumSelectGlid[] glidList;

    public void Init()
    {
        TableTaxture.mainTexture = TableTextureList[SaveDataManager.TeamCode];

        for (int i = 0 ; i < glidList.Length ; i++)
        {
            glidList[i].Init();
        }
    }

    public void Reset()
    {
        for (int i = 0 ; i < glidList.Length ; i++)
        {
            glidList[i].Reset();
        }
    }

    public ColosseumSelectGlid CheckNearGlid(GameObject obj)
    {
        float nearRange = 0;
        float checkRange = 0;
        ColosseumSelectGlid glid = null;
        for (int i = 0 ; i < glidList.Length ; i++)
        {
            checkRange = (Vector3.Distance(glidList[i].Piece.transform.position, obj.transform.position));

            // Zero means no candidate yet, so the first cell is taken; later cells replace it only
            // when strictly closer, so ties keep the earlier cell.
            if (nearRange == 0 || nearRange > checkRange)
            {
                nearRange = checkRange;
                glid = glidList[i];
            }
        }

        // With a nearest distance of 0.25 the cell is returned; at 0.4 the result is null, as it
        // is for an empty list.
        if (nearRange > 0.3f)
        {
            glid = null;
        }

        return glid;
    }
}
