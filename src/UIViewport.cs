using UnityEngine;

/// <summary>
/// Attach this script to the camera you want to serve as a viewport inside another scene.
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

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start ()
    {
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's rect and size.
	/// topLeft and bottomRight widgets's bounds are used to calculate the rect and orthographic size if they are set.
	/// </summary>

	void LateUpdate ()
    {
		if (topLeft != null && bottomRight != null)
        {
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right corner gives the rect's lower edge and
			// v0.y - v1.y its height. All values are divided by the screen size to give 0..1
			// fractions.
			Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			// Orthographic size scales with the viewport's height fraction. For example, fullSize
			// 1 and a height of 0.25 give size 0.25.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
