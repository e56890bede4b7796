/*
 * Passes colosseum requests on to the ColosseumBase singleton: each open call runs Init before
 * showing the battle or settings window, and per-frame updates and back presses go to it only when
 * it exists.
 */
using UnityEngine;
using CommonLib;

public class ColosseumManager : Singleton<ColosseumManager>
{
    //　オープンしてるかどうか
    bool opneFlg = false;

    //戦闘ウィンドウを開く
    public void OpenBattle()
    {
        Singleton<ColosseumBase>.instance.Init();
        Singleton<ColosseumBase>.instance.OpenBattle();
    }

    //設定ウィンドウを開く
    public void OpenSetting()
    {
        Singleton<ColosseumBase>.instance.Init();
        Singleton<ColosseumBase>.instance.OpenSetting();
    }

    public override void DoUpdate()
    {
        if(Singleton<ColosseumBase>.instance != null)
            Singleton<ColosseumBase>.instance.DoUpdate();
    }

    // Use this for initialization
    void Awake()
    {
        base.Awake();
    }

    public override bool DoBack()
    {
        // With no ColosseumBase instance, the back press is reported as not handled.
        if(Singleton<ColosseumBase>.instance == null)
            return false;

        return Singleton<ColosseumBase>.instance.DoBack();
    }
}
