/*
 * Builds a 9×5 grid of blocks when the scene starts and knocks down the Cube-tagged object under
 * the mouse pointer each frame. Cells rolled as cylinders hang on a HingeJoint, and they count as
 * cleared only after 50 frames under the pointer. Plain blocks count on their first touch. When
 * clear_count equals cube_num, three walls drop and Manager.Complete_flag is set. The static
 * counter and grid are rebuilt in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseHit_easy : MonoBehaviour
{
    private int i;
    private int j;
    public GameObject original;       //元となるオブジェクトのGameObject
    public GameObject original_cyl;       //元となるオブジェクト(円柱)のGameObject
    public int object_num;       //投げるオブジェクトの総数

    public static GameObject[,] Cubes;
    int[,] Dangle_flag;  //連結フラグ
    GameObject selectedObject;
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
        // This holds an empty GameObject until the first hit replaces it.
        selectedObject = new GameObject();

        Dangle_flag = new int[100,100];
        Cubes = new GameObject[100,100];
        // Only columns 0–8 and rows 0–4 of the 100×100 arrays are used.
        for (i = 0; i < 9; i++)
        {
            for (j = 0; j < 5; j++)
            {
                // Rolls run from 0 to 11, and only a 2 makes a cylinder.
                Dangle_flag[i,j] = Random.Range(0, 12);

                if(Dangle_flag[i,j]==2){
                   Cubes[i,j] = Instantiate (original_cyl);
                   // For example, i=2 and j=3 give x=2×2.1+10.7=14.9 and y=-3×1.8+1.4=-4.0, so
                   // cells here are spaced much wider than in the 24×15 layout.
                   Cubes[i,j].transform.Translate(i*2.1f+10.7f, (-1)*j*1.8f+1.4f, (-1)*0.06f);
                   int r = UnityEngine.Random.Range(0, 3); ;     //繋ぐ位置をランダムに決める
                   if(r==0){
                       Cubes[i,j].GetComponent<HingeJoint>().anchor=new Vector3(-0.6f,0.4f,0f);
                   }else if(r==1){
                       Cubes[i,j].GetComponent<HingeJoint>().anchor=new Vector3(-0.6f,0.4f,0f);
                   }else if(r==2){
                       Cubes[i,j].GetComponent<HingeJoint>().anchor=new Vector3(-0.6f,0.4f,0f);
                   }
                }else{
                   Cubes[i,j] = Instantiate (original);
                   Cubes[i,j].transform.Translate(i*2.1f+10.7f, (-1)*j*1.8f+1.4f, (-1)*0.01f);
                }
            }
        }


        cubeObjects = GameObject.FindGameObjectsWithTag("Cube");//"Cube"タグを持つオブジェクトを取得
        // The target is two less than the number of Cube-tagged objects found, so clear_count must
        // reach that reduced total before the walls fall.
        cube_num=cubeObjects.Length-2;//投げるマットの数(Cube(Clone)でカウント)

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.R)){//Rを押したらもう一度プレイ
            // clear_count is not cleared here; Start in the reloaded scene sets it back to 0.
            SceneManager.LoadScene("EasyScene");
        }

        //--------------------レイキャスト(タグ判定、他参考資料-Raycast YouTube検索)--------------------
        RaycastHit hit;   //hitに衝撃を与えたオブジェクトの情報を入れる
        float maxDistance = 1000f;//maxDistance:レイの長さ

        // The ray is cast from the camera through the mouse position, up to 1000 units.
        if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,maxDistance)){
            if(hit.collider.gameObject.tag == "Cube"){
                selectedObject = hit.collider.gameObject;

                // A block counts only while it has no gravity yet, so it adds to clear_count once,
                // on the frame it is first touched.
                if((selectedObject.name != "Cube_cylin_easy(Clone)")&& !hit.rigidbody.useGravity){//円柱以外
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

                // Any touched Cube-tagged object becomes dynamic; a cylinder is still held by its
                // hinge until the break below.
                hit.rigidbody.useGravity = true;
                hit.rigidbody.isKinematic = false;

                if(selectedObject.name == "Cube_cylin_easy(Clone)"){
                    // This adds one for each frame the pointer stays on the cylinder.
                    selectedObject.GetComponent<Cubes_manager>().break_count++;

                    //円柱の一定数破壊回数まで上から落ちてくる円柱を表示
                    if(  selectedObject.GetComponent<Cubes_manager>().break_count < 50){
                        // Gobj tracks the cylinder for break_count values 1 to 49.
                        Gobj.GetComponent<Rigidbody>().position = selectedObject.GetComponent<Rigidbody>().position;
                    }
                    else{
                        Gobj.GetComponent<Rigidbody>().position = new Vector3(100f, 100f, 100f);
                    }


                    // On the frame break_count reaches 50, the joint is released, the cylinder
                    // counts as cleared, and Gobj is parked in the same frame because the check
                    // above has just failed.
                    if( selectedObject.GetComponent<Cubes_manager>().break_count == 50)
                    {
                        selectedObject.GetComponent<HingeJoint>().breakForce = 0;//連結を縁切る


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

                // A non-Cube object was hit, so Gobj is parked and the frame ends early.
                Gobj.GetComponent<Rigidbody>().position = new Vector3(100f, 100f, 100f);
                selectedObject = null;//nullの場合は何もしない
                return;
            }
        }else{
            // The ray hit nothing, so Gobj is parked.
            Gobj.GetComponent<Rigidbody>().position = new Vector3(100f, 100f, 100f);
            selectedObject = null;
        }
    }

}
