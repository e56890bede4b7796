/*
 * Every colour here is a static readonly Color with red, green, blue and alpha from 0 to 1, built
 * once when the class is first used and shared by all readers; the four arrays hold five colours
 * each, in the same element order as the EquipBackEffect fields from Fire to Light.
 */
using UnityEngine;

/// <summary>
/// Fixed colours of the UI, the field and the effects.
/// </summary>
public static class ColorTable
{
	// UI
	/// <summary>選択中の枠（金）</summary>
	public static readonly Color SortFrameEnable			= new Color(0.94f, 0.74f, 0.21f, 1.0f);
	/// <summary>選ばれていないタブの文字</summary>
	public static readonly Color TabDisable					= new Color(0.5f, 0.5f, 0.5f, 1.0f);
	/// <summary>選ばれていない項目</summary>
	public static readonly Color CommonDisableColor			= new Color(0.35f, 0.35f, 0.35f, 1.0f);
	/// <summary>
	/// White at half alpha: as a tint it leaves the colours as they are and halves the opacity.
	/// </summary>
	public static readonly Color HalfAlpha					= new Color(1.0f, 1.0f, 1.0f, 0.5f);
	/// <summary>
	/// Pink for the on state and a flat grey, 0.45 on every colour channel, for the off state.
	/// </summary>
	public static readonly Color Favorite_Enable			= new Color(1.0f, 0.4f, 0.55f, 1.0f);
	public static readonly Color Favorite_Disable			= new Color(0.45f, 0.45f, 0.45f, 1.0f);
	public static readonly Color SkillLog_Friend			= new Color(0.55f, 0.85f, 1.0f, 1.0f);
	public static readonly Color EventDungeonFrameColor		= new Color(1.0f, 0.6f, 0.25f, 1.0f);
	public static readonly Color CommonBack_EventDungeon	= new Color(0.55f, 0.35f, 0.6f, 1.0f);
	/// <summary>ホーム画面のカメラ背景</summary>
	public static readonly Color HomeBackground				= new Color(0.53f, 0.78f, 0.92f, 1.0f);

	// クエスト中の枠
	public static readonly Color QuestDangerDef				= new Color(1.0f, 0.25f, 0.2f, 1.0f);
	/// <summary>
	/// Each channel is about half of QuestDangerDef: 1.0 to 0.5, 0.25 to 0.12, 0.2 to 0.1, a dimmed
	/// copy of the same red.
	/// </summary>
	public static readonly Color QuestDangerDisable			= new Color(0.5f, 0.12f, 0.1f, 1.0f);
	public static readonly Color QuestAlimentDef			= new Color(0.7f, 0.35f, 1.0f, 1.0f);
	/// <summary>
	/// Again half of the Def colour per channel: 0.7 to 0.35, 0.35 to 0.17, 1.0 to 0.5.
	/// </summary>
	public static readonly Color QuestAlimentDisable		= new Color(0.35f, 0.17f, 0.5f, 1.0f);

	// 敵の表示（透明から出てくる）
	public static readonly Color DisableAlpha				= new Color(1.0f, 1.0f, 1.0f, 0.0f);
	/// <summary>
	/// Alpha 0 like DisableAlpha, but black: blended toward an opaque colour it darkens on the way
	/// in instead of whitening.
	/// </summary>
	public static readonly Color DisableAlpha_Black			= new Color(0.0f, 0.0f, 0.0f, 0.0f);

	// 装備の背景エフェクト（属性別）
	public static readonly Color EquipBackEffect_Normal		= new Color(1.0f, 1.0f, 0.85f, 1.0f);
	public static readonly Color EquipBackEffect_Fire		= new Color(1.0f, 0.35f, 0.15f, 1.0f);
	public static readonly Color EquipBackEffect_Water		= new Color(0.25f, 0.55f, 1.0f, 1.0f);
	public static readonly Color EquipBackEffect_Wind		= new Color(0.35f, 1.0f, 0.45f, 1.0f);
	public static readonly Color EquipBackEffect_Dark		= new Color(0.6f, 0.25f, 0.9f, 1.0f);
	public static readonly Color EquipBackEffect_Light		= new Color(1.0f, 0.95f, 0.45f, 1.0f);

	// トラムダンジョンの霧と空（敵の属性 - 1 で引く: 火, 水, 風, 闇, 光）
	public static readonly Color[] Fog_Tram_Color_Inside = new Color[] {
		new Color(0.45f, 0.15f, 0.1f, 1.0f),
		new Color(0.1f, 0.2f, 0.45f, 1.0f),
		new Color(0.12f, 0.4f, 0.18f, 1.0f),
		new Color(0.2f, 0.1f, 0.3f, 1.0f),
		new Color(0.5f, 0.45f, 0.25f, 1.0f),
	};
	/// <summary>
	/// Entry for entry brighter than the inside colours, e.g. fire's red is 0.45 inside against 0.8
	/// outside.
	/// </summary>
	public static readonly Color[] Fog_Tram_Color_Outside = new Color[] {
		new Color(0.8f, 0.35f, 0.2f, 1.0f),
		new Color(0.25f, 0.45f, 0.8f, 1.0f),
		new Color(0.3f, 0.7f, 0.35f, 1.0f),
		new Color(0.35f, 0.2f, 0.5f, 1.0f),
		new Color(0.9f, 0.85f, 0.55f, 1.0f),
	};
	public static readonly Color[] SkyBox_Tram_Color_Inside = new Color[] {
		new Color(0.35f, 0.1f, 0.05f, 1.0f),
		new Color(0.05f, 0.12f, 0.35f, 1.0f),
		new Color(0.06f, 0.3f, 0.1f, 1.0f),
		new Color(0.12f, 0.05f, 0.2f, 1.0f),
		new Color(0.4f, 0.36f, 0.18f, 1.0f),
	};
	/// <summary>
	/// Brightest of the four sets: light's entry is near white at 1.0, 0.95, 0.7.
	/// </summary>
	public static readonly Color[] SkyBox_Tram_Color_Outside = new Color[] {
		new Color(0.95f, 0.5f, 0.3f, 1.0f),
		new Color(0.4f, 0.6f, 0.95f, 1.0f),
		new Color(0.5f, 0.85f, 0.5f, 1.0f),
		new Color(0.45f, 0.3f, 0.6f, 1.0f),
		new Color(1.0f, 0.95f, 0.7f, 1.0f),
	};
}
