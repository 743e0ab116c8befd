/*
 * Drives one spawned target from spawn to removal. Start reads the shared options to aim ball
 * (type 0 toward a random height, types 1 to 3 then given set or computed angles). For Flow it
 * gives ball one push; for Fix it starts the target at zero scale to grow in place. FixedUpdate
 * runs that growth and enables colliders. Once ball leaves a level-specific box, FixedUpdate
 * destroys the object and updates the counters in Manager, Create_Target and text_killnum.
 * OnDestroy reports createNum back to the camera's Create_Target instance for Fix targets in
 * appearance mode 0.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ball_F : MonoBehaviour
{
    
    /// <summary>
    /// Object that is aimed, pushed, bounds-checked and has its collider switched on; scale and
    /// kinematic state are set on this object instead.
    /// </summary>
    public GameObject ball;
    /// <summary>
    /// X of the sphere LookAt target; Start sets it to 0, so spheres aim at a point on x = 0.
    /// </summary>
    private float moveX_rand;
    private float moveY_rand;
    private Vector3 rotation_object;
    private Vector3 origin_rotation;
    private AudioSource AppearanceSE;
    /// <summary>
    /// Twice Create_Target.Size; only its x is read, as the margin added to the camera bounds on
    /// every side.
    /// </summary>
    private Vector3 t_Size;
    /// <summary>
    /// 0 or 1, drawn on each spawn of a non-Easy sphere target.
    /// </summary>
    int rand;
    /// <summary>
    /// Spawner found on the main camera; OnDestroy calls it back for fixed targets.
    /// </summary>
    Create_Target create_Target;


    /// <summary>
    /// Scale at spawn; InflateAnim grows toward its x and then restores it exactly.
    /// </summary>
    private Vector3 originScale_vec3;
    /// <summary>
    /// True while a Fix target is still growing; set in Start, cleared by InflateAnim after one
    /// second.
    /// </summary>
    private bool inflateAnim_bool;
    /// <summary>
    /// Seconds of growth so far, which also serves as the scale factor from 0 to 1.
    /// </summary>
    private float inflateTime_flo;
    /// <summary>
    /// Handed to Create_Target.DestroyCreateObject in OnDestroy; this class never sets it.
    /// </summary>
    public int createNum;
    
    private float flameTime_flo;

    /// <summary>
    /// Seconds during which the camera named Main Camera has rendered this target.
    /// </summary>
    private float time_count;
    

    // Start is called before the first frame update
    void Start()
    {
        // Looked up by hierarchy path; if the path is missing, Find returns null and the
        // GetComponent call throws, ending Start early.
        create_Target = GameObject.Find("ShooterObj/CameraOwner/Main Camera").GetComponent<Create_Target>();
        originScale_vec3 = transform.localScale;
        // 現在のスケール取得
        inflateAnim_bool = false;
        inflateTime_flo = 0;
        // 初めて膨張させるまでの時間リセット
        flameTime_flo = Time.deltaTime / 1 * originScale_vec3.x;
        
        moveX_rand = 0;

        // Float Range includes both ends, so the aim height is anywhere from 2 to 5.
        moveY_rand = UnityEngine.Random.Range(2f, 5f);
        
        
        Quaternion rotation_local = ball.GetComponent<Transform>().rotation;

        if(Option_Manager.TargetType == 0)  //球体ターゲットの場合
        {
            if(Manager.Game_level == "Easy")      //simpleの場合
            {
                // Aims at x = 0, the random height, and world z 5.46.
                ball.transform.LookAt(new Vector3(moveX_rand, moveY_rand, 5.46f));

                if(Option_Manager.TargetMove_str == "Flow")
                {
                    // A force added once in Start acts for a single physics step, so this is one
                    // push: with a 0.02 s step and mass 1 it gives 120 × 0.02 = 2.4 units/s, and
                    // nothing here pushes again.
                    ball.GetComponent<Rigidbody>().AddForce(this.transform.forward * 120);    //一定速度で前進させる
                }
                
                else if(Option_Manager.TargetMove_str == "Fix")
                {
                    // Fix targets start invisible at zero scale; FixedUpdate calls InflateAnim
                    // until they reach full size.
                    transform.localScale = Vector3.zero;
                    inflateAnim_bool=true;
                }
                

            }else
            {
                // Integer Range excludes the maximum, so rand is 0 or 1, choosing between the two
                // branches below.
                rand=UnityEngine.Random.Range(0,2);      //hardかnomalで

                if(rand == 0)  //正面に生成された時
                {
                    ball.transform.LookAt(new Vector3(moveX_rand, moveY_rand, 5.46f));

                    if(Option_Manager.TargetMove_str == "Flow")
                    {
                        ball.GetComponent<Rigidbody>().AddForce(this.transform.forward * 120);    //一定速度で前進させる
                    }
                    
                    else if(Option_Manager.TargetMove_str == "Fix")
                    {
                        transform.localScale = Vector3.zero;
                        inflateAnim_bool=true;
                    }
                }else        //プレイヤーに向かって生成される時
                {
                    ball.transform.LookAt(new Vector3(moveX_rand, moveY_rand, 5.46f)); 

                if(Option_Manager.TargetMove_str == "Flow")
                {
                    ball.GetComponent<Rigidbody>().AddForce(this.transform.forward * 120);    //一定速度で前進させる
                }
                
                else if(Option_Manager.TargetMove_str == "Fix")
                {
                    transform.localScale = Vector3.zero;
                    inflateAnim_bool=true;
                }
                }

            }
            

        }else if(Option_Manager.TargetType == 1) //箱型ターゲットの場合
        {
            // Aims along this object's own z, so the box gets no forward tilt, then the eulerAngles
            // line below keeps only its z roll.
            ball.transform.LookAt(new Vector3(0, moveY_rand, this.transform.position.z));

            if (Option_Manager.TargetMove_str == "Flow")
                {
                    ball.GetComponent<Rigidbody>().AddForce(this.transform.forward * 120);    //一定速度で前進させる
                }
                
             else if (Option_Manager.TargetMove_str == "Fix")
                {
                    transform.localScale = Vector3.zero;
                    inflateAnim_bool=true;
                }

            ball.transform.eulerAngles = new Vector3(0, 0, this.transform.eulerAngles.z);

            

            


        }else if(Option_Manager.TargetType == 2) //板ターゲットの場合
        {
            // The Flow push below reads this.transform.forward before the fixed eulerAngles
            // further down overwrite ball's rotation, so the order of these steps matters.
            ball.transform.LookAt(new Vector3(0, 0, this.transform.position.z)); 

            if (Option_Manager.TargetMove_str == "Flow")
                {
                    ball.GetComponent<Rigidbody>().AddForce(this.transform.forward * 120);    //一定速度で前進させる
                }
                
             else if (Option_Manager.TargetMove_str == "Fix")
                {
                    transform.localScale = Vector3.zero;
                    inflateAnim_bool=true;
                }


            // Every plate gets this same orientation, whatever LookAt produced.
            ball.transform.eulerAngles = new Vector3(90, 90, -96);
        }
        else if (Option_Manager.TargetType == 3)
        {

            float ypos = UnityEngine.Random.Range(-90f, 90f);
            float xpos = 0;

            var posX = ypos / 90;
            var posY = xpos / 90;

            // Base yaw of 180 degrees; only Fix targets get the offset added below.
            var yang = 180f;


            ball.transform.LookAt(new Vector3(0, 0, this.transform.position.z));

            if (Option_Manager.TargetMove_str == "Flow")
            {
                ball.GetComponent<Rigidbody>().AddForce(this.transform.forward * 120);    //一定速度で前進させる
            }
            else if (Option_Manager.TargetMove_str == "Fix")
            {
                transform.localScale = Vector3.zero;
                inflateAnim_bool=true;

                // 57.295776 is 180/π, turning atan's radians into degrees, and the angle is this
                // object's x over its z + 26.81. For example, at x = 10 and z = 0, atan(10 /
                // 26.81) ≈ 20.5°, so yang ≈ 200.5°.
                yang = yang + 57.295776f * Mathf.Atan(this.transform.position.x / (this.transform.position.z + 26.81f));
            }

                // Replaces the LookAt rotation with pure yaw; xpos is 0, so there is no roll.
                ball.transform.eulerAngles = new Vector3(0, yang, xpos);

        }




        /////ターゲット生成音を生成する設定の時
        if (Option_Manager.BalloonAppearanceMode == 1)
        {
            // Searched by name on each spawn, so in mode 1 the scene needs an object named
            // AppearanceSE with an AudioSource.
            AppearanceSE = GameObject.Find("AppearanceSE").GetComponent<AudioSource>();
            AppearanceSE.Play();
        }


       

        // For example, if Size.x is 0.75, t_Size.x is 1.5, and Easy and Practice targets survive
        // until 1.5 units past the visible edge.
        t_Size = Create_Target.Size * 2;

        if(Option_Manager.TargetMove_str == "Fix")
        {
            // Kinematic bodies ignore gravity and forces, so a Fix target stays where it spawned
            // while it grows.
            this.GetComponent<Rigidbody>().isKinematic = true; //落下地点固定の場合は重力を計算しない
        }


        

    }

    void OnWillRenderObject(){
         if(Camera.current.name == "Main Camera"){ 
            // OnWillRenderObject runs once for each camera that renders the object, so the name
            // check keeps other cameras from adding time.
            time_count += Time.deltaTime;
        }
     }
    void FixedUpdate()
    {
        // 移動しないターゲットの拡大
        if (inflateAnim_bool)
        {
            // Runs before the bounds checks, so a target that is still growing can be removed in
            // the same step.
            InflateAnim();
        }


        // Read on every step, so the bounds follow any change made in VisibleRange_Manager.
        Vector3 camMin = VisibleRange_Manager.Cam_Min;
        Vector3 camMax = VisibleRange_Manager.Cam_Max;

        /////通常生成音ありの時
        if (Option_Manager.BalloonAppearanceMode == 0)
        {
            if (Manager.Game_level == "Easy") //the simple
            {
                // Easy enables the collider only once ball is inside x ±15 and y ±10; nothing in
                // this class disables it again.
                if ((ball.transform.position.x <= 15 && ball.transform.position.x >= -15) && (ball.transform.position.y <= 10 && ball.transform.position.y >= -10)) //画面内の時だけコライダーをオン
                {
                    if (Option_Manager.TargetType == 0)
                    {
                        ball.GetComponent<SphereCollider>().enabled = true; //球体ターゲットのコライダー
                    }

                    else if (Option_Manager.TargetType == 1)
                    {
                        ball.GetComponent<BoxCollider>().enabled = true;     //箱型ターゲットのコライダー        
                    }
                    else if (Option_Manager.TargetType == 2)
                    {
                        //板ターゲットのコライダー
                    }
                }
                // Kept while x and y stay within the camera bounds widened by t_Size.x (y uses the
                // x margin too); with camMax.x = 12 and t_Size.x = 1.5, removal starts past x =
                // 13.5.
                if ((ball.transform.position.x <= camMax.x + t_Size.x && ball.transform.position.x >= camMin.x - t_Size.x) && (ball.transform.position.y <= camMax.y + t_Size.x && ball.transform.position.y >= camMin.y - t_Size.x))    // xは半径なので画面端の時にはターゲットが半分映った時に破壊する
                {

                }
                else
                {
                    Destroy(this.gameObject); //画面枠外の時に消す
                    enabled = false; // Destroy waits for the frame's end, so a second fixed step in this frame must not count it again
                    Manager.destroy_count++;       //総生成数のカウント
                    Manager.target_count = Manager.target_count - 1;     //画面内の標的カウントの減算
                    Create_Target.Generate = true;                       //標的生成を再開させる合図をCreate_Targetスクリプトへ
                    text_killnum.miss_destroycount = text_killnum.miss_destroycount - 1; //noshootのときにnoshootカウンターがprefabsのカウントに＋１されてしまうのを取り消す
                }

            }
            else if (Manager.Game_level == "Hard")
            {

                // Hard turns the collider on every step without any on-screen test.
                if (Option_Manager.TargetType == 0)
                {
                    ball.GetComponent<SphereCollider>().enabled = true; //球体ターゲットのコライダー
                }

                else if (Option_Manager.TargetType == 1)
                {
                    ball.GetComponent<BoxCollider>().enabled = true;     //箱型ターゲットのコライダー        
                }
                else if (Option_Manager.TargetType == 2)
                {
                    //板ターゲットのコライダー
                }

                // Hard keeps the target inside a ±25 cube, checking z as well as x and y.
                if ((ball.transform.position.x <= 25 && ball.transform.position.x >= -25) && (ball.transform.position.y <= 25 && ball.transform.position.y >= -25) && (ball.transform.position.z >= -25 && ball.transform.position.z <= 25))
                {
                }
                else
                {
                    Destroy(this.gameObject); //画面枠外の時に消す
                    enabled = false;

                    Manager.destroy_count++;       //総生成数のカウント

                    Manager.target_count = Manager.target_count - 1;     //画面内の標的カウントの減算
                    Create_Target.Generate = true;                       //標的生成を再開させる合図をCreate_Targetスクリプトへ
                    text_killnum.miss_destroycount = text_killnum.miss_destroycount - 1; //noshootのときにnoshootカウンターがprefabsのカウントに＋１されてしまうのを取り消す
                }
            }
            else if (Manager.Game_level == "Practice")
            {
                // Practice enables the sphere collider whatever TargetType is set.
                ball.GetComponent<SphereCollider>().enabled = true; //球体ターゲットのコライダー
                if ((ball.transform.position.x <= camMax.x + t_Size.x && ball.transform.position.x >= camMin.x - t_Size.x) && (ball.transform.position.y <= camMax.y + t_Size.x && ball.transform.position.y >= camMin.y - t_Size.x))
                {

                }
                else
                {
                    Destroy(this.gameObject); //画面枠外の時に消す
                    enabled = false;

                    Manager.destroy_count++;       //総生成数のカウント

                    Manager.target_count = Manager.target_count - 1;     //画面内の標的カウントの減算
                    Create_Target.Generate = true;                       //標的生成を再開させる合図をCreate_Targetスクリプトへ
                    text_killnum.miss_destroycount = text_killnum.miss_destroycount - 1; //noshootのときにnoshootカウンターがprefabsのカウントに＋１されてしまうのを取り消す

                    // Logs the position at which the target left the bounds.
                    UnityEngine.Debug.Log(ball.transform.position);
                }
            }
            else
            {
                // Any other level name, such as Normal, uses fixed bounds instead of the camera
                // range.
                if (Option_Manager.TargetType == 0)
                {
                    ball.GetComponent<SphereCollider>().enabled = true; //球体ターゲットのコライダー
                }

                else if (Option_Manager.TargetType == 1)
                {
                    ball.GetComponent<BoxCollider>().enabled = true;     //箱型ターゲットのコライダー        
                }
                else if (Option_Manager.TargetType == 2)
                {
                    //板ターゲットのコライダー
                }

                // Fixed window of x -35..35 and y -13..15.
                if ((ball.transform.position.x <= 35 && ball.transform.position.x >= -35) && (ball.transform.position.y <= 15 && ball.transform.position.y >= -13))
                {

                }
                else
                {
                    Destroy(this.gameObject); //画面枠外の時に消す
                    enabled = false;
                    Manager.destroy_count++;       //総生成数のカウント
                    Manager.target_count = Manager.target_count - 1;     //画面内の標的カウントの減算
                    Create_Target.Generate = true;                       //標的生成を再開させる合図をCreate_Targetスクリプトへ
                    text_killnum.miss_destroycount = text_killnum.miss_destroycount - 1; //noshootのときにnoshootカウンターがprefabsのカウントに＋１されてしまうのを取り消す
                }
            }
        }


        ////生成音なしの時
        else if (Option_Manager.BalloonAppearanceMode == 1)
        {
            // In mode 1 nothing is removed until OnBecameVisible has fired once, so a target
            // spawned out of view is not culled before it has been seen.
            if (discarding_possible)
            {
            } else
            {
                return;
            }

            // Practice, Easy and Normal share the same x ±20, y ±12 window, and DestroyObject does
            // the counter bookkeeping.
            if (Manager.Game_level == "Practice")
            {
                if ((ball.transform.position.x <= 20 && ball.transform.position.x >= -20) && (ball.transform.position.y <= 12 && ball.transform.position.y >= -12))
                {
                }
                else
                {
                    DestroyObject();
                }
            }
            else if (Manager.Game_level == "Easy")
            {
                if ((ball.transform.position.x <= 20 && ball.transform.position.x >= -20) && (ball.transform.position.y <= 12 && ball.transform.position.y >= -12))
                {
                }
                else
                {
                    DestroyObject();
                }
            }
            else if (Manager.Game_level == "Normal")
            {
                if ((ball.transform.position.x <= 20 && ball.transform.position.x >= -20) && (ball.transform.position.y <= 12 && ball.transform.position.y >= -12))
                {
                }
                else
                {
                    DestroyObject();
                }
            }
            else if (Manager.Game_level == "Hard")
            {

                // Hard removes only beyond ±40 on any axis, z included; any other level name gets
                // no removal in mode 1.
                if (ball.transform.position.x > 40 || ball.transform.position.x < -40 || ball.transform.position.y > 40 || ball.transform.position.y < -40 || ball.transform.position.z < -40 || ball.transform.position.z > 40)
                {
                    DestroyObject();
                }
            }
        }


    }

    void InflateAnim()
    {
        // Called from FixedUpdate, so Time.deltaTime is the fixed step and growth takes about one
        // second of game time.
        inflateTime_flo = inflateTime_flo + Time.deltaTime;
        // Uniform scale driven only by the original x: with an original x of 2 and a 0.02 step,
        // the size is 0.04 after one step and 1.0 after 25.
        float size =  inflateTime_flo * originScale_vec3.x ;
        transform.localScale = new Vector3(size,size,size);

        if(1 <= inflateTime_flo)
        {
            inflateAnim_bool = false;
            // Snaps to the exact original scale, discarding any overshoot and bringing back a
            // non-uniform original shape.
            transform.localScale = originScale_vec3;
        }


    }

    void OnDestroy(){

        // Unity calls OnDestroy on every destruction, including out-of-bounds removal and scene
        // unload, so fixed targets in mode 0 report createNum here in each of those cases.
        if(Option_Manager.TargetMove_str == "Fix" && Option_Manager.BalloonAppearanceMode == 0){ //dstng_BalloonAppearanceModeが0と1の時の挙動が異なるので、0の時のみ
            create_Target.DestroyCreateObject(createNum);
        }

    }


    public void DestroyObject()
    {
        // Same bookkeeping as the mode 0 branches in FixedUpdate; when changing either, keep both
        // in step.
        Destroy(this.gameObject); 
        enabled = false;
        
        Manager.destroy_count++;       //総生成数のカウント

        Manager.target_count = Manager.target_count - 1;     //画面内の標的カウントの減算
        Create_Target.Generate = true;                       //標的生成を再開させる合図をCreate_Targetスクリプトへ
        text_killnum.miss_destroycount = text_killnum.miss_destroycount - 1; //noshootのときにnoshootカウンターがprefabsのカウントに＋１されてしまうのを取り消す
        UnityEngine.Debug.Log("Destroy.");

    }

    /// <summary>
    /// False until the first OnBecameVisible call; it gates all removal in mode 1.
    /// </summary>
    private bool discarding_possible;

    /// <summary>
    /// Called when any camera starts rendering this object; nothing resets the flag, so later moves
    /// off screen are still culled.
    /// </summary>
    private void OnBecameVisible()
    {
        discarding_possible = true;
    }

}
