/*
 * When initialised, asks NiftyNetwork to start the debug stamina call, and holds a dungeon colour
 * flag.
 */
using UnityEngine;
using CommonLib;

public class DebugManager : Singleton<DebugManager>
{
    //ダンジョンの色を出すかどうか
    public static bool is_dungeon_color = true;

    public override void DoInit()
    {
        Singleton<NiftyNetwork>.Instance.CallDebugStaminaStart();
    }
}
