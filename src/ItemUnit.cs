/*
 * Drives one item icon cell in an NGUI list. Each SetData overload finds the item in one of three
 * ways: from a master-data row, from an owned-item record, or from a guid looked up in
 * ItemManager. All of them pass into _SetData, which shows or hides the icon, rarity, element,
 * equip and sphere sprites and decides whether a background particle effect may run, swapping
 * between the normal and event effect prefabs. SetBackEffect later starts that effect after a
 * delay. The stored guid links the cell to the shared item record, so SetFocus and SetSortNum act
 * only after SetData(string) was given a non-empty guid.
 */
using System;
using UnityEngine;
using CommonLib;

public class ItemUnit : MonoBehaviour {
  /// <summary>
  /// Names up to this length are shown whole by SetSortNum; longer names are cut.
  /// </summary>
  private const int DISP_NAME_FIX_LENGTH = 5;
  /// <summary>
  /// Characters kept when a name is cut; with the appended ellipsis the label still shows five
  /// characters, e.g. a seven-character name shows its first four plus "…".
  /// </summary>
  private const int DISP_NAME_LENGTH = 4;

  public GameObject prefab_normal_ef;
  public GameObject prefab_event_ef;
  public UISprite sp_back;
  public UISprite sp_frame;
  public UISprite sp_blank;
  public UISprite sp_icon;
  public UISprite sp_rarity;
  public UISprite sp_element;
  public UISprite sp_dis_mask;
  public UISprite sp_select;
  public UISprite sp_equip;
  public UISprite sp_monster_sphere;
  public ParticleSystem ps_back_effect;
  public UILabel label_num;
  public BoxCollider col;

  /// <summary>
  /// Widgets whose depth SetBattleFriendLayout raises by 10.
  /// </summary>
  public UIWidget[] array_widget;

  /// <summary>
  /// Set only by SetData(string) and cleared by SetData(Item._Data); while empty, SetFocus writes
  /// nothing back and SetSortNum returns at once.
  /// </summary>
  private string guid;
  private bool is_select = false;
  private UIWidget widget;
  private Action act;
  /// <summary>
  /// Id of the last item shown, -1 before the first; lets _SetData leave a running back effect
  /// alone when the same item is bound again.
  /// </summary>
  private int prev_item_id = -1;
  /// <summary>
  /// Set by _SetData for super rare, non-consumable records; SetBackEffect does nothing while it is
  /// false.
  /// </summary>
  private bool is_back_effect = false;
  private bool is_disp_enable = true;
  /// <summary>
  /// Makes the depth raise happen once: a widget at depth 3 goes to 13 and stays there on repeat
  /// calls.
  /// </summary>
  private bool is_add_depth = false;

  public bool IsFocus{
    get{ return is_select; }
  }

  public bool IsEnableIcon{
    get{ return sp_icon.enabled; }
  }

  public Action Act{
    get{ return act; }
    set{ act = value; }
  }

  public void SetSortLayerHome() {
    this.ps_back_effect.GetComponent<Renderer>().sortingLayerName = "Home";
  }

  public void SetBattleFriendLayout() {
    if(is_add_depth) {
      return;
    }
    foreach(UIWidget work_widget in array_widget) {
      work_widget.depth = work_widget.depth + 10;
    }
    is_add_depth = true;
    // Reuses the equip sprite as a white "choosing" marker; later _SetData and SetEquip calls
    // toggle only its visibility, so this sprite name stays.
    sp_equip.spriteName = "choosing";
    sp_equip.color = Color.white;
  }

  public void OnClick() {
    // Act stays null until a caller assigns it, so clicks on such a cell are ignored.
    if(act != null) {
      act();
    }
  }

  public void SetData(ExcelData_Item.ItemData _item) {
    _SetData(_item);
  }

  public void SetData(Item._Data _item_data) {
    // Clearing guid stops focus and sort-number calls from touching a previously bound record.
    this.guid = string.Empty;
    this._SetData(DatabaseManager.Item.GetItemDataAtId(_item_data.item_id), _item_data);
  }

  public void SetData(string _guid = "") {
    Item._Data item_data = null;
    ExcelData_Item.ItemData excel_item_data = null;

    // An empty guid leaves both data objects null, which makes _SetData hide the icon and badges
    // as an empty slot.
    if(string.IsNullOrEmpty(_guid) == false) {
      item_data = ItemManager.GetItemData(_guid);
      excel_item_data = DatabaseManager.Item.GetItemDataAtId(item_data.item_id);
    }

    // Selection is reset on every guid bind, so the select sprite starts hidden.
    is_select = false;
    this.guid = _guid;

    this._SetData(excel_item_data, item_data);
  }

  private void _SetData(ExcelData_Item.ItemData _data, Item._Data _item_data = null) {
    // Cached on first use; SetEquip does the same, so whichever runs first fills it.
    if(widget == null) {
      widget = GetComponent<UIWidget>();
    }
    // Overlays are reset each call so a reused cell carries no marks from its previous item.
    sp_select.enabled     = is_select;
    sp_blank.enabled      = false;
    sp_dis_mask.enabled   = false;
    sp_monster_sphere.enabled = false;

    is_back_effect = false;

    // The effect is stopped and hidden only when the slot is emptied or shows a different item id.
    if(_data == null || prev_item_id != _data.id) {
      ps_back_effect.gameObject.SetActive(false);
      ps_back_effect.Stop();
    }

    if(_data == null) {
      sp_icon.enabled   = false;
      sp_rarity.enabled = false;
      sp_element.enabled = false;
      label_num.enabled = false;
      sp_equip.enabled  = false;
    }
    else {
      prev_item_id = _data.id;

      sp_icon.enabled   = true;
      sp_rarity.enabled = true;
      sp_element.enabled = true;
      sp_icon.atlas     = AtlasManager.GetAtlas(_data.atlas);
      sp_icon.spriteName = _data.sprite;

      switch(_data.rarity) {
      case ExcelData_Item.Rarity.NORMAL:     sp_rarity.spriteName = "grade_N"; break;
      case ExcelData_Item.Rarity.RARE:       sp_rarity.spriteName = "grade_R"; break;
      case ExcelData_Item.Rarity.HIGH_RARE:  sp_rarity.spriteName = "grade_HR"; break;
      case ExcelData_Item.Rarity.SUPER_RARE: sp_rarity.spriteName = "grade_SR"; break;
      default:
        break;
      }

      switch(_data.element) {
      case ExcelData_Item.Element.NORMAL: sp_element.spriteName = "_dummy"; break;
      case ExcelData_Item.Element.FIRE:   sp_element.spriteName = "enemy_attribute_fire"; break;
      case ExcelData_Item.Element.WATER:  sp_element.spriteName = "enemy_attribute_water"; break;
      case ExcelData_Item.Element.WIND:   sp_element.spriteName = "enemy_attribute_wind"; break;
      case ExcelData_Item.Element.LIGHT:  sp_element.spriteName = "enemy_attribute_light"; break;
      case ExcelData_Item.Element.DARK:   sp_element.spriteName = "enemy_attribute_darkness"; break;
      default: break;
      }

      label_num.enabled = false;

      // Any enchant_id other than -1 shows the sphere badge.
      if(_item_data != null && _item_data.enchant_id != -1) {
        sp_monster_sphere.enabled = true;
      }

      // Equipped records are drawn at half alpha with the equip marker; calls with master data
      // only always take the else branch.
      if(_item_data != null && _item_data.equip_type != PlayerManager.EquipType.None) {
        widget.alpha    = 0.5f;
        sp_equip.enabled = true;
      }
      else {
        widget.alpha    = 1.0f;
        sp_equip.enabled = false;
      }

      if(_item_data != null) {
        // The back effect is allowed only for super rare items outside the CONSUME category,
        // judged from the record's own master row.
        this.is_back_effect = _item_data.ItemData.rarity == ExcelData_Item.Rarity.SUPER_RARE && _item_data.ItemData.category != ExcelData_Item.Category.CONSUME;

        //コラボ武具判定
        var is_collabo = false;
        if(this.is_back_effect) {
          // Listed ids use the event prefab. The effect object's name tells which prefab is
          // loaded: a normal one is destroyed, an event instance is added, and it is renamed so
          // the next call can detect it.
          foreach(var id in CommonDefine.Array_Event_Effect_Id) {
            if (_item_data.item_id == id) {
              var is_normal = SystemCalc.CheckMatch("sp_eff_normal", this.ps_back_effect.gameObject.name);
              if (is_normal) {
                GameObject.Destroy(this.ps_back_effect.gameObject);
                this.ps_back_effect = NGUITools.AddChild(this.gameObject, this.prefab_event_ef).GetComponent<ParticleSystem>();
                this.ps_back_effect.gameObject.name = "sp_eff_event";
                this.ps_back_effect.transform.SetLocalScale(new Vector3(1.01f, 1.0f, 0));
              }

              is_collabo = true;
              break;
            }
          }
        }

        // Runs for every other record, including those with is_back_effect false, so the cell
        // returns to the normal prefab and gets an element tint even when SetBackEffect will not
        // show it.
        if (!is_collabo) {
          var is_event = SystemCalc.CheckMatch("sp_eff_event", this.ps_back_effect.gameObject.name);
          if (is_event) {
            GameObject.Destroy(this.ps_back_effect.gameObject);
            this.ps_back_effect = NGUITools.AddChild(this.gameObject, this.prefab_normal_ef).GetComponent<ParticleSystem>();
            this.ps_back_effect.gameObject.name = "sp_eff_normal";
            this.ps_back_effect.transform.SetLocalScale(new Vector3(1.01f, 1.0f, 0));
          }

          // Only the normal effect is tinted by element; the event effect keeps its prefab colors.
          switch(_item_data.ItemData.element) {
          case ExcelData_Item.Element.NORMAL: this.ps_back_effect.startColor = ColorTable.EquipBackEffect_Normal; break;
          case ExcelData_Item.Element.FIRE:   this.ps_back_effect.startColor = ColorTable.EquipBackEffect_Fire;   break;
          case ExcelData_Item.Element.WATER:  this.ps_back_effect.startColor = ColorTable.EquipBackEffect_Water;  break;
          case ExcelData_Item.Element.WIND:   this.ps_back_effect.startColor = ColorTable.EquipBackEffect_Wind;   break;
          case ExcelData_Item.Element.LIGHT:  this.ps_back_effect.startColor = ColorTable.EquipBackEffect_Light;  break;
          case ExcelData_Item.Element.DARK:   this.ps_back_effect.startColor = ColorTable.EquipBackEffect_Dark;   break;
          }
        }
      }
    }
  }

  public void SetFocus(bool _enable) {
    this.is_select = _enable;
    sp_select.enabled = this.is_select;

    // The selection is also written to the shared record fetched by guid; SetData(string) later
    // resets only this cell's flag, not the record.
    if(string.IsNullOrEmpty(this.guid) == false) {
      Item._Data data = ItemManager.GetItemData(this.guid);
      data.is_select = this.is_select;
    }
  }

  public void SetEquip(bool _enable, bool is_process_equip = false) {
    // Toggles the marker and sets full alpha in both branches, undoing the half alpha _SetData
    // gives equipped items.
    sp_equip.enabled = _enable;
    if(widget == null) {
      widget = GetComponent<UIWidget>();
    }
    if(is_process_equip) {
      widget.alpha     = 1.0f;
    }
    else {
      widget.alpha     = 1.0f;
    }
  }

  public void SetDisMask(bool _enable) {
    sp_dis_mask.enabled = _enable;
  }

  public void SetCheck(bool _enable) {
  }

  public void SetBackEffect(float _delay, bool _is_multi = false) {
    if(is_back_effect == false) {
      return;
    }

    // The effect is scheduled through TaskManager only when _is_multi is false.
    if(_is_multi == false) {
      TaskManager.WaitAfterExec(
        _delay,
        () => {
          ps_back_effect.gameObject.SetActive(true);
          // Skipped while already playing so repeat calls don't restart it; Simulate(1.0f)
          // advances the system one second before Play so particles appear already spread out.
          if(ps_back_effect.isPlaying == false) {
            ps_back_effect.Simulate (1.0f);
            ps_back_effect.Play();
          }
      });
    }
  }
  public void SetBackEffectDepth(int _depth) {
    // Reads the current effect object, so after a prefab swap this sets the depth of the new
    // instance.
    this.ps_back_effect.GetComponent<UIUnityRendererEffect>().depth = _depth;
  }

  public void SetCol(bool _enable) {
    this.col.enabled = _enable;
  }

  public void SetWeaponBlank() {
    // Every _SetData call hides the blank overlay again, so call this after SetData.
    this.sp_blank.enabled = true;
  }

  public void SetRarity(bool _is_enable) {
    this.sp_rarity.enabled = _is_enable;
  }

  public void SetNoneFrame() {
    // _SetData re-enables rarity and element on the next non-empty bind, but never the back and
    // frame sprites.
    this.sp_back.enabled    = false;
    this.sp_frame.enabled   = false;
    this.sp_rarity.enabled  = false;
    this.sp_element.enabled = false;
  }

  public void SetSortNum() {
    // Without a guid the label keeps the state _SetData left, which is hidden.
    if(string.IsNullOrEmpty(this.guid)) {
      return;
    }
    Item._Data data = ItemManager.GetItemData(this.guid);
    label_num.fontSize = 34;
    label_num.enabled  = true;

    switch(SystemSettingManager.SortSetting) {
    // Stat sorts show the level-scaled value times 10, e.g. a calculated ATK of 12 shows "120";
    // cost and level show raw values at font size 34.
    case global::SystemSettingManager.Sort.Atk:
      label_num.text = (data.GetLevelCalcValue(Item.CalcState.ATK) * 10).ToString();
      break;

    case global::SystemSettingManager.Sort.Def:
      label_num.text = (data.GetLevelCalcValue(Item.CalcState.DEF) * 10).ToString();
      break;

    case global::SystemSettingManager.Sort.Mat:
      label_num.text = (data.GetLevelCalcValue(Item.CalcState.MAT) * 10).ToString();
      break;

    case global::SystemSettingManager.Sort.Mdf:
      label_num.text = (data.GetLevelCalcValue(Item.CalcState.MDF) * 10).ToString();
      break;

    case global::SystemSettingManager.Sort.Spd:
      label_num.text = (data.GetLevelCalcValue(Item.CalcState.SPD) * 10).ToString();
      break;

    case global::SystemSettingManager.Sort.Cost:
      label_num.text = data.ItemData.cost.ToString();
      break;

    case global::SystemSettingManager.Sort.Level:
      label_num.text = data.level.ToString();
      break;

    // Non-numeric sorts show the item name at font size 24: a five-character name appears whole,
    // while a six-character one becomes its first four characters plus "…".
    case global::SystemSettingManager.Sort.Element:
      label_num.fontSize = 24;
      label_num.text = data.ItemData.name.Substring(0, (data.ItemData.name.Length <= ItemUnit.DISP_NAME_FIX_LENGTH) ? data.ItemData.name.Length : ItemUnit.DISP_NAME_LENGTH);
      if(data.ItemData.name.Length > ItemUnit.DISP_NAME_FIX_LENGTH) {
        label_num.text += "…";
      }
      break;

    case global::SystemSettingManager.Sort.Rarity:
      label_num.fontSize = 24;
      label_num.text = data.ItemData.name.Substring(0, (data.ItemData.name.Length <= ItemUnit.DISP_NAME_FIX_LENGTH) ? data.ItemData.name.Length : ItemUnit.DISP_NAME_LENGTH);
      if(data.ItemData.name.Length > ItemUnit.DISP_NAME_FIX_LENGTH) {
        label_num.text += "…";
      }
      break;

    case global::SystemSettingManager.Sort.Name:
      label_num.fontSize = 24;
      label_num.text = data.ItemData.name.Substring(0, (data.ItemData.name.Length <= ItemUnit.DISP_NAME_FIX_LENGTH) ? data.ItemData.name.Length : ItemUnit.DISP_NAME_LENGTH);
      if(data.ItemData.name.Length > ItemUnit.DISP_NAME_FIX_LENGTH) {
        label_num.text += "…";
      }
      break;

    case global::SystemSettingManager.Sort.Entry:
      label_num.fontSize = 24;
      label_num.text = data.ItemData.name.Substring(0, (data.ItemData.name.Length <= ItemUnit.DISP_NAME_FIX_LENGTH) ? data.ItemData.name.Length : ItemUnit.DISP_NAME_LENGTH);
      if(data.ItemData.name.Length > ItemUnit.DISP_NAME_FIX_LENGTH) {
        label_num.text += "…";
      }
      break;

    case global::SystemSettingManager.Sort.Type:
      label_num.fontSize = 24;
      label_num.text = data.ItemData.name.Substring(0, (data.ItemData.name.Length <= ItemUnit.DISP_NAME_FIX_LENGTH) ? data.ItemData.name.Length : ItemUnit.DISP_NAME_LENGTH);
      if(data.ItemData.name.Length > ItemUnit.DISP_NAME_FIX_LENGTH) {
        label_num.text += "…";
      }
      break;
    }
  }
}
