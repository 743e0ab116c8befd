/*
 * Supplies the paired left and right arrow handlers of the options screen. Each one passes a fixed
 * step to the matching Option_Manager update method, negative for left and positive for right. The
 * settings are balloon size and collision size, plus dwell time, game time and target count for
 * each of Sky, Dino, Invader and Pop.
 */
using UnityEngine;

public class Option_Arrow_Btn : MonoBehaviour
{
    /// <summary>
    /// No limits are checked here; each handler passes its signed step as is.
    /// </summary>
    const float GAMETIME_NUM = 5f;
    /// <summary>
    /// A float step, so each dwell time press moves the value by 0.1f, which is not exactly one
    /// tenth in binary.
    /// </summary>
    const float DWELLTIME_NUM = 0.1f;
    const int BALLOONSCALE_NUM = 1;
    const int COLLISIONSCALE_NUM = 1;
    const int CREATETARGET_NUM = 1;

    /// <summary>
    /// Must be assigned in the Inspector. Every handler dereferences it, so an unassigned reference
    /// throws on the first press.
    /// </summary>
    [SerializeField]
    private Option_Manager option_manager;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //////////// Balloon Size

    public void Balloon_Size_Left_Arrow()
    {   
        // Balloon size moves in whole steps: left passes -1 and right passes +1.
        option_manager.Update_Balloon_Size_txt( -BALLOONSCALE_NUM );
    }

    public void Balloon_Size_Right_Arrow()
    {   
        option_manager.Update_Balloon_Size_txt( BALLOONSCALE_NUM );
    }

    //////////// Collision Size
    
    public void Collision_Size_Left_Arrow()
    {   
        // Collision size uses the same step of 1 but its own update method, so it changes
        // independently of balloon size.
        option_manager.Update_Collision_Size_txt( -COLLISIONSCALE_NUM );
    }

    public void Collision_Size_Right_Arrow()
    {   
        option_manager.Update_Collision_Size_txt( COLLISIONSCALE_NUM );
    }

    /////////// Dwell Time

    public void Dwell_Time_Sky_Left_Arrow()
    {   
        // Each game's dwell time has its own method. Sky gets -0.1 here and +0.1 from its right
        // arrow.
        option_manager.Update_Dwell_Time_Sky_txt( -DWELLTIME_NUM );
    }

    public void Dwell_Time_Sky_Right_Arrow()
    {   
        option_manager.Update_Dwell_Time_Sky_txt( DWELLTIME_NUM );
    }

    public void Dwell_Time_Dino_Left_Arrow()
    {   
        option_manager.Update_Dwell_Time_Dino_txt( -DWELLTIME_NUM );
    }

    public void Dwell_Time_Dino_Right_Arrow()
    {   
        option_manager.Update_Dwell_Time_Dino_txt( DWELLTIME_NUM );
    }

    public void Dwell_Time_Invader_Left_Arrow()
    {   
        option_manager.Update_Dwell_Time_Invader_txt( -DWELLTIME_NUM );
    }

    public void Dwell_Time_Invader_Right_Arrow()
    {   
        option_manager.Update_Dwell_Time_Invader_txt( DWELLTIME_NUM );
    }

    /////////// -- // --
    public void Dwell_Time_Pop_Left_Arrow()
    {   
        // Pop follows the same pattern with the shared 0.1 step.
        option_manager.Update_Dwell_Time_Pop_txt( -DWELLTIME_NUM );
    }
    public void Dwell_Time_Pop_Right_Arrow()
    {   
        option_manager.Update_Dwell_Time_Pop_txt( DWELLTIME_NUM );
    }

    /////////////// Game_Time

    public void Game_Time_Sky_Left_Arrow()
    {   
        // Game time moves in steps of 5, so this left arrow passes -5 to the Sky setting.
        option_manager.Update_Game_Time_Sky_txt( -GAMETIME_NUM ); // minus
    }

    public void Game_Time_Sky_Right_Arrow()
    {   
        option_manager.Update_Game_Time_Sky_txt( GAMETIME_NUM );
    }

    public void Game_Time_Dino_Left_Arrow()
    {   
        option_manager.Update_Game_Time_Dino_txt( -GAMETIME_NUM ); // minus
    }

    public void Game_Time_Dino_Right_Arrow()
    {   
        option_manager.Update_Game_Time_Dino_txt( GAMETIME_NUM );
    }

    public void Game_Time_Invader_Left_Arrow()
    {   
        option_manager.Update_Game_Time_Invader_txt( -GAMETIME_NUM ); // minus
    }

    public void Game_Time_Invader_Right_Arrow()
    {   
        option_manager.Update_Game_Time_Invader_txt( GAMETIME_NUM );
    }

    /////////// -- // -- 

    public void Game_Time_Pop_Left_Arrow()
    {   
        option_manager.Update_Game_Time_Pop_txt( -GAMETIME_NUM ); // minus
    }

    public void Game_Time_Pop_Right_Arrow()
    {   
        option_manager.Update_Game_Time_Pop_txt( GAMETIME_NUM );
    }


    /////////////// Target_Create_Num

    public void CreateTargetNum_Sky_Right_Arrow()
    {
        // Target counts move by 1. In these pairs the right handler is listed before the left, so
        // match handlers by name, not by position.
        option_manager.Update_CreateTargetNum_Sky( CREATETARGET_NUM );
    }

    public void CreateTargetNum_Sky_Left_Arrow()
    {
        option_manager.Update_CreateTargetNum_Sky( -CREATETARGET_NUM );
    }

    public void CreateTargetNum_Dino_Right_Arrow()
    {
        option_manager.Update_CreateTargetNum_Dino( CREATETARGET_NUM );
    }

    public void CreateTargetNum_Dino_Left_Arrow()
    {
        option_manager.Update_CreateTargetNum_Dino( -CREATETARGET_NUM );
    }

    public void CreateTargetNum_Invader_Right_Arrow()
    {
        option_manager.Update_CreateTargetNum_Invader( CREATETARGET_NUM );
    }

    public void CreateTargetNum_Invader_Left_Arrow()
    {
        option_manager.Update_CreateTargetNum_Invader( -CREATETARGET_NUM );
    }

    //////////

    public void CreateTargetNum_Pop_Right_Arrow()
    {
        // Pop target count: +1 here and -1 in the handler below.
        option_manager.Update_CreateTargetNum_Pop( CREATETARGET_NUM );
    }
    public void CreateTargetNum_Pop_Left_Arrow()
    {
        option_manager.Update_CreateTargetNum_Pop( -CREATETARGET_NUM );
    }
}
