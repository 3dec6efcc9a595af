using UnityEngine;

/// <summary>
/// Attaching this script to a camera makes it possible to display a portion of the screen using the coordinates
/// of two widgets rather than setting widths and heights by hand.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
 
    Camera mCam;
 
    void Start ()
    {
        mCam = camera;
        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }
 
    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Screen y grows upward, so the bottom-right marker gives the rect's y. Example:
            // 1000x1000 screen, tl (100,500), br (300,200) give rect (0.1, 0.2, 0.2, 0.3).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // Scaling by rect height keeps units per pixel equal to a full-screen camera of
            // fullSize.
            float size = fullSize * rect.height;
                        
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
