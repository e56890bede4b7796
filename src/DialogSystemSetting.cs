/*
 * Settings dialog that binds the BGM and SE sliders to the volumes in SystemSettingManager and
 * switches power saving. SetData loads the values, colours the two mode frames and binds the
 * slider handlers. Each handler stores its value and has AudioManager apply it at once. Power
 * saving caps Application.targetFrameRate at 30, against 60 when it is off, and highlights the
 * chosen frame.
 */
using UnityEngine;

public class DialogSystemSetting : DialogBase
{

    public UISlider slider_bgm;
    public UISlider slider_se;

    public UISprite sp_frame_off;
    public UISprite sp_frame_on;

    public void SetData()
    {
        //数値の初期値設定
        slider_bgm.value = SystemSettingManager.VolumeBgm;
        slider_se.value = SystemSettingManager.VolumeSe;

        // The frame matching the current mode gets ColorTable.SortFrameEnable and the other gets
        // white.
        sp_frame_off.color = !SystemSettingManager.IsPowerSaving ? ColorTable.SortFrameEnable : Color.white;
        sp_frame_on.color = !SystemSettingManager.IsPowerSaving ? Color.white : ColorTable.SortFrameEnable;

        // ここに入れなおす
        EventDelegate.Set(slider_bgm.onChange, OnChangeBgm);
        EventDelegate.Set(slider_se.onChange, OnChangeSe);
    }

    public void OnChangeBgm()
    {
        SystemSettingManager.VolumeBgm = slider_bgm.value;
        CommonLib.Singleton<AudioManager>.Instance.SetBgmVolume();
    }

    public void OnChangeSe()
    {
        SystemSettingManager.VolumeSe = slider_se.value;
        CommonLib.Singleton<AudioManager>.Instance.SetSeVolume();
    }

    /// <summary>
    /// Writes the slider values once more on close, so the stored volumes match the sliders even if
    /// no onChange fired.
    /// </summary>
    public void OnClickClose()
    {
        SystemSettingManager.VolumeBgm = slider_bgm.value;
        SystemSettingManager.VolumeSe = slider_se.value;
        act_close();
    }

    public void OnClickPowerSavingOff()
    {
        SystemSettingManager.IsPowerSaving = false;
        Application.targetFrameRate = 60;
        sp_frame_off.color = !SystemSettingManager.IsPowerSaving ? ColorTable.SortFrameEnable : Color.white;
        sp_frame_on.color = !SystemSettingManager.IsPowerSaving ? Color.white : ColorTable.SortFrameEnable;
    }
    public void OnClickPowerSavingOn()
    {
        SystemSettingManager.IsPowerSaving = true;
        Application.targetFrameRate = 30;
        sp_frame_off.color = !SystemSettingManager.IsPowerSaving ? ColorTable.SortFrameEnable : Color.white;
        sp_frame_on.color = !SystemSettingManager.IsPowerSaving ? Color.white : ColorTable.SortFrameEnable;
    }

    /// <summary>
    /// Only the slider values are restored here; the frame colours and handlers come from SetData.
    /// </summary>
    public override void DoInit()
    {
        slider_bgm.value = SystemSettingManager.VolumeBgm;
        slider_se.value = SystemSettingManager.VolumeSe;
    }

	public override bool DoBack()
	{
		OnClickClose();

		return true;
	}
}
