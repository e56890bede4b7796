/*
 * Shows one boss aura that matches the stored boss level, with one step for every 20 levels.
 */
using UnityEngine;

public class ColosseumBossAura : MonoBehaviour
{
    [SerializeField]
    private GameObject[] auraList;

    public void Init()
    {
        // Pop only switches an aura on and never off, so Init must run first or an aura from an
        // earlier level stays visible.
        for (int i = 0; i < auraList.Length; i++) auraList[i].SetActive(false);
    }

    public void Pop()
    {
        // The level defaults to 1 when nothing is stored, which shows no aura. For example, 65
        // activates auraList[2], and any level of 100 or more activates auraList[4], so the list
        // needs at least five entries.
        int bossLevel = PlayerPrefs.GetInt(ColosseumBattle.DEFINE_COLOSSEUM_EVENT3_BOSS_LEVEL, 1);

        if(bossLevel >= 100)
        {
            auraList[4].SetActive(true);
        }
        else if(bossLevel >= 80)
        {
            auraList[3].SetActive(true);
        }
        else if(bossLevel >= 60)
        {
            auraList[2].SetActive(true);
        }
        else if(bossLevel >= 40)
        {
            auraList[1].SetActive(true);
        }
        else if(bossLevel >= 20)
        {
            auraList[0].SetActive(true);
        }
    }
}
