/*
 * Gathers each balloon's screen path as the balloon is destroyed. After the stage is cleared, it
 * draws every path as a LineRenderer line on the DrawCanvas. Paths arrive through GetLocus from
 * BalloonMovementLocus.OnDestroy, each with a start position and a colour. They are kept in
 * parallel lists indexed by balloon. Update waits for Manager.ClearFlg and then for either a
 * cleared-destroy report or Create_Target.InCoroutine before building the lines. The created flag
 * makes the build happen at most once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BalloonLocusCreate : MonoBehaviour
{
    /// <summary>
    /// Reset to false in Start. GetLocus reads it, turns it into clearedDestroyReported and resets
    /// it.
    /// </summary>
    public static bool ClearedDestroy;
    int balloonNum;
    List<List<Vector3>> Locus;
    List<List<Vector2>> ScreenPos;
    List<Vector3> startPos;
    /// <summary>
    /// Scratch list reused for each balloon's world points. It is cleared at the end of every pass,
    /// so no stored path picks up another balloon's points.
    /// </summary>
    List<Vector3> LocusPos;
    List<Vector3> saveList;
    List<Color> colors;
    [SerializeField] GameObject EmptyObject;
    [SerializeField] Material LRMaterial;
    bool clearedDestroyReported;
    GameObject drawCanvas;
    RectTransform drawCanvasRect;
    float drawCanvasPos_Z;
    Camera mainCamera;

    bool created;

	// Use this for initialization
	void Start ()
    {
        balloonNum = 0;
        clearedDestroyReported = false;
        Locus = new List<List<Vector3>>();
        ScreenPos = new List<List<Vector2>>();
        startPos = new List<Vector3>();
        LocusPos = new List<Vector3>();
        saveList = new List<Vector3>();
        colors = new List<Color>();
        drawCanvas = GameObject.Find("DrawCanvas");
        drawCanvasRect = drawCanvas.GetComponent<RectTransform>();
        mainCamera = Camera.main;
        ClearedDestroy = false;
        created = false;
    }

	// Update is called once per frame
	void Update ()
    {
        if (Manager.ClearFlg && !created)
        {
            // Either condition starts the build. With neither one, Update keeps waiting each frame
            // while ClearFlg stays set.
            if (clearedDestroyReported || Create_Target.InCoroutine)
            {
                Debug.Log("CreateStart!");
                CreateLucusLine();
            }
        }
	}

    void CreateLucusLine()
    {       
        drawCanvasPos_Z = drawCanvas.transform.position.z;
        Debug.Log("履歴数: " + ScreenPos.Count);
        Debug.Log("履歴: " + ScreenPos[0].Count);
        Debug.Log("風船の数: " + balloonNum);

        for (int i = 0; i < balloonNum; i++)
        {

            for (int j = 0; j < ScreenPos[i].Count; j++)
            {
                try
                {
                    Vector3 pos = Vector3.zero;
                    // Converts each recorded screen point to a world point on the DrawCanvas
                    // rectangle, seen through the main camera.
                    RectTransformUtility.ScreenPointToWorldPointInRectangle(drawCanvasRect, ScreenPos[i][j], mainCamera, out pos);
                    LocusPos.Add(new Vector3(pos.x, pos.y, pos.z));
                }
                catch (System.IndexOutOfRangeException)
                {
                    Debug.Log("嘘やん、ここきたん。");
                    break;
                }
            }
            // Copies the list before storing it, because LocusPos is cleared later. Storing
            // LocusPos itself would leave every Locus entry pointing at one shared, emptied list.
            saveList = new List<Vector3>(LocusPos);
            // Added even when empty, so Locus[i] stays aligned with ScreenPos[i], startPos[i] and
            // colors[i].
            Locus.Add(saveList);

            GameObject lineObject;
            try
            {
                // A balloon never seen on screen has an empty path, so this index fails: that
                // balloon is skipped and the remaining balloons are still drawn.
                lineObject = Instantiate(EmptyObject, Locus[i][0], Quaternion.identity);
            }
            catch
            {
                Debug.Log("ここへきた。iは" + i + "です。");
                // Empties the scratch list before the next balloon, because the normal clear at
                // the loop's end is skipped here.
                LocusPos.Clear();
                continue;
            }

            lineObject.transform.parent = drawCanvas.transform;
            lineObject.layer = 16;
            // Swaps the start point's z for the canvas z and writes it back into startPos. For
            // example, (3, 5, 0) with canvas z 90 becomes (3, 5, 90).
            startPos[i] = new Vector3(startPos[i].x, startPos[i].y, drawCanvasPos_Z);
            lineObject.transform.localPosition = startPos[i];

            LineRenderer lR = lineObject.AddComponent<LineRenderer>();
            lR.positionCount = Locus[i].Count;
            lR.SetPositions(Locus[i].ToArray());
            lR.startColor = colors[i];
            lR.endColor = colors[i];
            lR.material = LRMaterial;
            lR.startWidth = 0.15f;
            lR.endWidth = 0.15f;

            LocusPos.Clear();
        }
        // Set only after every balloon is handled, so Update never rebuilds the lines.
        created = true;

    }

    /// <summary>
    /// Each non-null path adds one entry to each of the three lists and raises balloonNum. After
    /// three balloons, balloonNum is 3 and every list holds 3 entries. A null path adds nothing,
    /// but the cleared-destroy check below still runs.
    /// </summary>
    public void GetLocus(List<Vector2> BalloonLocus, Vector3 startpos, Color c)
    {
        if (BalloonLocus != null)
        {
            ScreenPos.Add(BalloonLocus);
            startPos.Add(startpos);
            colors.Add(c);
            balloonNum++;
        }


        if (ClearedDestroy)
        {
            clearedDestroyReported = true;
            ClearedDestroy = false;
            Debug.Log("ここに来てください。お願いします。");
        }
    }

}
