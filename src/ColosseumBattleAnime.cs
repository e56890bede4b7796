/*
 * Initializes both character animators and sets the top sprite to the boss image or the normal
 * image. The choice follows ColosseumBase's mode, which must be set before Init is called.
 */
using CommonLib;
using UnityEngine;

public class ColosseumBattleAnime : MonoBehaviour
{
	public void Init()
	{
		this.My.Init();
		this.Rival.Init();
		if (Singleton<ColosseumBase>.Instance.mode == ColosseumBase.Mode.BOSS)
		{
			this.topSprite.sprite2D = this.bossTex;
		}
		else
		{
			this.topSprite.sprite2D = this.normalTex;
		}
	}

	public RuntimeAnimatorController[] controllerList;

	public ColosseumPlayerAnime My;

	public ColosseumPlayerAnime Rival;

	[SerializeField]
	private UI2DSprite topSprite;

	[SerializeField]
	private Sprite normalTex;

	[SerializeField]
	private Sprite bossTex;
}
