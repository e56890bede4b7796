/*
 * Each update, while the enemy UI root is active, refreshes the enemy's ailment icons from
 * EnemyManager and eases a trailing back HP bar toward the main HP slider. Icons are packed from
 * slot 0 in enum order, so the slots show only active ailments, with no gaps between them.
 */
using UnityEngine;

public class EnemyDataInfo : CommonLib.BaseTask
{
	public UISprite[] array_sp_condition;
	public UISlider slider_hp;
	public UISlider slider_hp_back;

	private float hp_value = 1.0f;

	public void Reset()
	{
		foreach(var item in array_sp_condition){
			item.enabled = false;
		}
	}

	public override void DoUpdate()
	{
		if(UiMainGame.RootEnemy.activeSelf){
			int cnt = 0;
			// Slot ali is cleared while slot cnt is filled. Because cnt never exceeds ali, a slot
			// filled earlier is never cleared later. For example, with Sleep and Poison active,
			// slot 0 shows "sleep" and slot 1 shows "poison".
			for(Aliment ali = 0; ali < Aliment._Max; ali++){
				if((int)ali < array_sp_condition.Length){
					array_sp_condition[(int)ali].enabled = false;
				}

				// Once every slot is filled, the remaining ailments still clear their own slot but
				// are not shown.
				if(cnt >= array_sp_condition.Length){
					continue;
				}

				string name = string.Empty;
				switch(ali)
				{
				case Aliment.Blindness:
					if(CommonLib.Singleton<EnemyManager>.Instance.IsStatusAilment(BattleManager.StatusAilment.Blindness)){
						name = "darkness";
					}
					break;
				case Aliment.Paralysis:
					if(CommonLib.Singleton<EnemyManager>.Instance.IsStatusAilment(BattleManager.StatusAilment.Paralysis)){
						name = "paralysis";
					}
					break;
				case Aliment.Sleep:
					if(CommonLib.Singleton<EnemyManager>.Instance.IsStatusAilment(BattleManager.StatusAilment.Sleep)){
						name = "sleep";
					}
					break;
				case Aliment.Confusion:
					if(CommonLib.Singleton<EnemyManager>.Instance.IsStatusAilment(BattleManager.StatusAilment.Confusion)){
						name = "confusion";
					}
					break;
				// Berserk and Curse never produce a name, so they never take a slot.
				case Aliment.Berserk:
					break;
				case Aliment.Curse:
					break;
				case Aliment.Poison:
					if(CommonLib.Singleton<EnemyManager>.Instance.IsStatusAilment(BattleManager.StatusAilment.Poison)){
						name = "poison";
					}
					break;
				}

				if(!string.IsNullOrEmpty(name)){
					array_sp_condition[cnt].enabled = true;
					array_sp_condition[cnt].spriteName = name;
					cnt++;
				}
			}

			if(hp_value != slider_hp.value){
				hp_value = slider_hp.value;
				// The lambda reads hp_value when it runs, so a change made during the 0.15 s delay
				// is the target used.
				TaskManager.WaitAfterExec(0.15f,() => {
					iTween.ValueTo(gameObject,iTween.Hash("from",slider_hp_back.value,"to",hp_value,"time",0.5f,"onupdate","ValueChange","easeType",iTween.EaseType.easeOutExpo));
				});
			}
		}
	}

	/// <summary>
	/// iTween calls this by name through "onupdate".
	/// </summary>
	private void ValueChange(float _value)
	{
		slider_hp_back.value = _value;
	}

	private enum Aliment
	{
		Blindness = 0,
		Paralysis,
		Sleep,
		Confusion,
		Berserk,
		Curse,
		Poison,

		_Max
	}
}
