/*
 * Each LateUpdate, this component maps two world transforms through a source camera to screen
 * space. It then fits this camera's viewport between them and scales its orthographic size to the
 * viewport height.
 */
using UnityEngine;

/// <summary>
/// Binds the target camera's contents to the same screen positions as the specified transforms.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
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
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // The result is a normalized rect with its origin at the bottom left. For example, on
            // a 1000x800 screen with tl at (100,600) and br at (500,200), the rect is x 0.1, y
            // 0.25, w 0.4, h 0.5.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            float ratio = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;

            if (mCam.orthographicSize != ratio)
            {
                mCam.orthographicSize = ratio;
            }
        }
    }
}
