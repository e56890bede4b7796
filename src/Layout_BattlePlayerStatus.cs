/*
 * Each update redraws the player's HP and MP labels and gauges, the level and name label, and the
 * ailment icons from PlayerManager. The front gauges jump straight to the new value. The back
 * gauges trail behind: when a front value changes, an iTween ValueTo starts 0.2 seconds later and
 * moves the back slider over 0.8 seconds through the ValueChangeHp or ValueChangeMp callback. An
 * active ailment's icon is white and an inactive one is gray.
 */
using UnityEngine;
using CommonLib;

public class Layout_BattlePlayerStatus : BaseTask {
	public override void DoUpdate() {
		SetLayoutHpMp();
		label_level_num.text = "LV" + PlayerManager.BaseStatus.level.ToString() + "　" + PlayerManager.Name;

		// hp_value holds the last seen front value, so the trailing tween starts once per change
		// instead of every frame.
		if (hp_value != slider_hp_gauge.value) {
			hp_value = slider_hp_gauge.value;
			// The lambda reads hp_value when it runs, so it uses the latest value, not the one
			// from when it was queued.
			TaskManager.WaitAfterExec(0.2f, () => {
				// iTween finds the callback by its string name, so renaming ValueChangeHp would
				// break the tween without a compile error.
				iTween.ValueTo(base.gameObject, iTween.Hash("from", slider_hp_back.value, "to", hp_value, "time", 0.8f, "onupdate", "ValueChangeHp", "easeType", iTween.EaseType.easeOutExpo));
			});
		}

		if (mp_value != slider_mp_gauge.value) {
			mp_value = slider_mp_gauge.value;
			TaskManager.WaitAfterExec(0.2f, () => {
				iTween.ValueTo(base.gameObject, iTween.Hash("from", slider_mp_back.value, "to", mp_value, "time", 0.8f, "onupdate", "ValueChangeMp", "easeType", iTween.EaseType.easeOutExpo));
			});
		}

		// Needs array_sp_condition to hold at least _Max entries, in the same order as Aliment.
		for (int i = 0; i < (int)Aliment._Max; ++i) {
			array_sp_condition[i].color = Color.gray;

			switch ((Aliment)i) {
				case Aliment.Blindness:	if (PlayerManager.Instance.IsStatusAilment(BattleManager.StatusAilment.Blindness)) array_sp_condition[i].color = Color.white;	break;
				case Aliment.Paralysis:	if (PlayerManager.Instance.IsStatusAilment(BattleManager.StatusAilment.Paralysis)) array_sp_condition[i].color = Color.white; break;
				case Aliment.Sleep:		if (PlayerManager.Instance.IsStatusAilment(BattleManager.StatusAilment.Sleep)) array_sp_condition[i].color = Color.white; break;
				case Aliment.Confusion:	if (PlayerManager.Instance.IsStatusAilment(BattleManager.StatusAilment.Confusion)) array_sp_condition[i].color = Color.white; break;
				case Aliment.Poison:	if (PlayerManager.Instance.IsStatusAilment(BattleManager.StatusAilment.Poison)) array_sp_condition[i].color = Color.white; break;
			}
		}
	}

	public UISlider slider_hp_gauge;
	public UISlider slider_mp_gauge;

	public UISlider slider_hp_back;
	public UISlider slider_mp_back;

	public UILabel label_hp;
	public UILabel label_mp;

	public UILabel label_level_num;
	
	public UISprite[] array_sp_condition;

	public enum Aliment {
		Blindness,	// 目潰し
		Paralysis,	// 麻痺
		Sleep,		// 寝ている
		Confusion,	// 混乱
		Poison,		// 毒

		_Max,
	}

	public void SetLayoutHpMp() {
		if (PlayerManager.IsDangerHpValue) {
			// The NGUI color tag wraps only the current HP, not the maximum.
			label_hp.text = "[FF4732FF]" + PlayerManager.HpCurrent + "[-]/" + PlayerManager.EquipStatus.hp;
		} else {
			label_hp.text = PlayerManager.HpCurrent + "/" + PlayerManager.EquipStatus.hp;
		}
		// The ratio is the gauge fill: for example, 30 of 120 HP gives 0.25.
		slider_hp_gauge.value = (float)PlayerManager.HpCurrent / (float)PlayerManager.EquipStatus.hp;


		label_mp.text = PlayerManager.MpCurrent + "/" + PlayerManager.EquipStatus.mp;
		slider_mp_gauge.value = (float)PlayerManager.MpCurrent / (float)PlayerManager.EquipStatus.mp;
	}

	/// <summary>
	/// Starts at 1, a full gauge, so the first update with lower HP or MP starts a trailing tween.
	/// </summary>
	private float hp_value = 1.0f;
	private float mp_value = 1.0f;

	private void ValueChangeHp(float _value) {
		slider_hp_back.value = _value;
	}

	private void ValueChangeMp(float _value) {
		slider_mp_back.value = _value;
	}
}
