/*
 * Builds a 24×15 grid of blocks when the scene starts, then each frame knocks down the Cube-tagged
 * object under the mouse pointer. Most cells get a plain block, and a random roll makes some of
 * them hinged cylinders. A plain block adds to clear_count on its first touch. A cylinder adds to
 * it only after the pointer has rested on it for 30 frames. Once clear_count equals cube_num,
 * three walls are released to fall and Manager.Complete_flag is set. Start resets the static
 * counter and grid, so a reloaded scene begins from zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseHit_Hard : MonoBehaviour
{
    private int i;
    private int j;
    public GameObject original;       //元となるオブジェクトのGameObject
    public GameObject original_cyl;       //元となるオブジェクト(円柱)のGameObject
    public int object_num;       //投げるオブジェクトの総数

    public static GameObject[,] Cubes;
    int[,] Dangle_flag;  //連結フラグ

    public static int clear_count = 0;//立方体を崩した数を数える
    private GameObject[] cubeObjects;
    public static int cube_num;

    public AudioClip SE;
    public GameObject wall1, wall2, wall3;
    public GameObject text;
    public GameObject Gobj;
    // Start is called before the first frame update
    void Start()
    {
        clear_count=0;

        // The arrays are sized 100×100, but only the first 24 columns and 15 rows are filled
        // below.
        Dangle_flag = new int[100,100];
        Cubes = new GameObject[100,100];
        for (i = 0; i < 24; i++){
            for (j = 0; j < 15; j++){
                // Integer Random.Range excludes its upper bound, so rolls run from 0 to 11 and
                // only a 2 makes a cylinder, which is about one cell in twelve.
                Dangle_flag[i,j] = Random.Range(0, 12);

                if(Dangle_flag[i,j]==2){
                   Cubes[i,j] = Instantiate (original_cyl);
                   // Translate shifts each clone from the spot where it was instantiated; for
                   // example, i=2 and j=3 give x=11.6 and y=-0.4, and columns step 0.8 while rows
                   // step down 0.6.
                   Cubes[i,j].transform.Translate(i*0.8f+10f, (-1)*j*0.6f+1.4f, (-1)*0.05f);

                   // r is 0, 1 or 2, and it picks one of three fixed hinge anchor offsets.
                   int r = UnityEngine.Random.Range(0, 3); ;     //繋ぐ位置をランダムに決める
                   if(r==0){
                       Cubes[i,j].GetComponent<HingeJoint>().anchor=new Vector3(-0.3f,0.1f,0f);
                   }else if(r==1){
                       Cubes[i,j].GetComponent<HingeJoint>().anchor=new Vector3(-0.1f,0.2f,0f);
                   }else if(r==2){
                       Cubes[i,j].GetComponent<HingeJoint>().anchor=new Vector3(0.3f,-0.1f,0f);
                   }
                }else{
                   Cubes[i,j] = Instantiate (original);
                   Cubes[i,j].transform.Translate(i*0.8f+10f, (-1)*j*0.6f+1.4f, (-1)*0.01f);
                }
            }
        }


        // FindGameObjectsWithTag returns only active objects carrying the tag at this moment, so
        // the grid just built is already included.
        cubeObjects = GameObject.FindGameObjectsWithTag("Cube");//"Cube"タグを持つオブジェクトを取得
        //円柱も数値に入ってしまっているので
        cube_num=cubeObjects.Length;//投げるマットの数(Cube(Clone)でカウント)

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.R)){//Rを押したらもう一度プレイ


            // Start resets the counter again in the reloaded scene; GetKey is true on every frame
            // R is held, so the load is requested on each of those frames.
            clear_count=0;
            SceneManager.LoadScene("HardScene");
        }

        //--------------------レイキャスト(タグ判定、他参考資料-Raycast YouTube検索)--------------------
        RaycastHit hit;   //hitに衝撃を与えたオブジェクトの情報を入れる
        float maxDistance = 1000f;//maxDistance:レイの長さ
        GameObject selectedObject;

        // The ray runs from the camera through the mouse position and reaches up to 1000 units.
        if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,maxDistance)){
            if(hit.collider.gameObject.tag == "Cube"){
                selectedObject = hit.collider.gameObject;

                // The gravity check stops a block from being counted twice, because the first
                // touch turns gravity on below and later frames over the same falling block skip
                // this count.
                if((selectedObject.name != "Cube_cylin_hard(Clone)")&& !hit.rigidbody.useGravity){//円柱以外
                    clear_count++;

                    GetComponent<AudioSource>().PlayOneShot(SE);//小気味良い音
                    if(clear_count==cube_num){
                        wall1.GetComponent<Rigidbody>().useGravity = true;
                        wall1.GetComponent<Rigidbody>().isKinematic = false;//これを書かないと、isKinematicは残るらしい
                        wall2.GetComponent<Rigidbody>().useGravity = true;
                        wall2.GetComponent<Rigidbody>().isKinematic = false;
                        wall3.GetComponent<Rigidbody>().useGravity = true;
                        wall3.GetComponent<Rigidbody>().isKinematic = false;

                        Manager.Complete_flag=1;
                    }
                }

                // Every Cube-tagged object that is touched becomes a dynamic body, cylinders
                // included; a cylinder stays held by its HingeJoint until the break below.
                hit.rigidbody.useGravity = true;
                hit.rigidbody.isKinematic = false;

                if(selectedObject.name == "Cube_cylin_hard(Clone)"){
                    // break_count grows by one for each frame the pointer stays on this cylinder.
                    selectedObject.GetComponent<Cubes_manager>().break_count++;

                    //円柱の一定数破壊回数まで上から落ちてくる円柱を表示
                    if(  selectedObject.GetComponent<Cubes_manager>().break_count < 50){
                        // Gobj follows the cylinder under the pointer while break_count is below
                        // 50, and from 50 on it is parked at (100,100,100), the same spot used
                        // when nothing is pointed at.
                        Gobj.GetComponent<Rigidbody>().position = selectedObject.GetComponent<Rigidbody>().position;
                    }
                    else{
                        Gobj.GetComponent<Rigidbody>().position = new Vector3(100f, 100f, 100f);
                    }

                    // Only the exact value 30 triggers the break, so each cylinder adds to
                    // clear_count once; setting breakForce to 0 lets the physics engine snap the
                    // joint, while Gobj keeps following until 50.
                    if( selectedObject.GetComponent<Cubes_manager>().break_count == 30)
                    {
                        selectedObject.GetComponent<HingeJoint>().breakForce = 0;


                        clear_count++;
                        GetComponent<AudioSource>().PlayOneShot(SE);//小気味良い音

                        if(clear_count==cube_num){
                            wall1.GetComponent<Rigidbody>().useGravity = true;
                            wall1.GetComponent<Rigidbody>().isKinematic = false;//これを書かないと、isKinematicは残るらしい
                            wall2.GetComponent<Rigidbody>().useGravity = true;
                            wall2.GetComponent<Rigidbody>().isKinematic = false;
                            wall3.GetComponent<Rigidbody>().useGravity = true;
                            wall3.GetComponent<Rigidbody>().isKinematic = false;

                            Manager.Complete_flag=1;
                            return;
                        }
                    }
                }
            }else{//ステージに玉を乗せるための時間

                // The ray hit an object without the Cube tag, so Gobj is parked and the rest of
                // the frame is skipped.
                Gobj.GetComponent<Rigidbody>().position = new Vector3(100f, 100f, 100f);
                selectedObject = null;//nullの場合は何もしない
                return;
            }
        }else{
            // The ray hit nothing.
            Gobj.GetComponent<Rigidbody>().position = new Vector3(100f, 100f, 100f);
            selectedObject = null;
        }
    }

}
