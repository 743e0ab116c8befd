/*
 * Records where a balloon appears on screen while it is seen by the camera. When the balloon is
 * destroyed in appearance mode 1, it hands that path to BalloonLocusCreate on the main camera. The
 * child that holds IsRendererEnabled is chosen by Option_Manager.TargetType, from 0 to 3. Update
 * takes one screen point for each frame the renderer reports it is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BalloonMovementLocus : MonoBehaviour
{
    Vector2 pos;
    Vector3 thisWorldPos;
    Vector2 screenPos;
    GameObject drawCanvas;
    RectTransform drawCanvasRect;
    float drawCanvas_Z;
    List<Vector2> thisViewPos;
    Vector3 startPos;
    private IsRendererEnabled IsRenderer;
    Camera mainCamera;
    bool onlyRead;
    bool destroyed;

    public Color ThisColor;

    // Use this for initialization
    void Start()
    {
        thisWorldPos = Vector3.zero;
        startPos = Vector3.zero;
        screenPos = Vector2.zero;
        drawCanvas = GameObject.Find("DrawCanvas");
        drawCanvasRect = drawCanvas.GetComponent<RectTransform>();
        drawCanvas_Z = drawCanvas.transform.position.z;
        thisViewPos = new List<Vector2>();
        // A TargetType outside 0 to 3 assigns no IsRenderer here.
        if (Option_Manager.TargetType == 0)
        {
            IsRenderer = transform.Find("balloon main").gameObject.GetComponent<IsRendererEnabled>();
        }
        else if(Option_Manager.TargetType == 1)
        {
            IsRenderer = transform.Find("Sphere (2)").gameObject.GetComponent<IsRendererEnabled>();
        }
        else if(Option_Manager.TargetType == 2)
        {
            IsRenderer = transform.Find("Transform/TargetCircle").gameObject.GetComponent<IsRendererEnabled>();
        }
        else if(Option_Manager.TargetType == 3)
        {
            IsRenderer = transform.Find("MainPuyo").gameObject.GetComponent<IsRendererEnabled>();
        }
        mainCamera = Camera.main;
        onlyRead = false;
        destroyed = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (IsRenderer.checkCameraEnabled)
        {
            drawCanvasRect = drawCanvas.GetComponent<RectTransform>();
            thisWorldPos = transform.position;
            screenPos = RectTransformUtility.WorldToScreenPoint(mainCamera, thisWorldPos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(drawCanvasRect, screenPos, mainCamera, out pos);
            // Only the first visible frame sets startPos, as a canvas-local point. Later frames
            // just add screen points.
            if (!onlyRead)
            {
                startPos = new Vector3(pos.x, pos.y, drawCanvas_Z);
                onlyRead = true;
            }
            // Raw screen points are stored, and BalloonLocusCreate converts them to world points
            // when it draws.
            thisViewPos.Add(screenPos);
        }

    }

    void OnDestroy()
    {
        // The destroyed flag prevents a second hand-off for the same balloon.
        if (Option_Manager.BalloonAppearanceMode == 1 &&!destroyed)
        {
            // Alpha is forced to 1, so the drawn line is opaque even if the balloon's colour was
            // faded.
            ThisColor.a = 1f;
            Camera.main.GetComponent<BalloonLocusCreate>().GetLocus(thisViewPos, startPos, ThisColor);
            destroyed = true;
        }

    }

}
