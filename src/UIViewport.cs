using UnityEngine;

/// <summary>
/// Same as UIOrthoCamera, but adjusts the orthographic size to fit within a given viewport. This script doesn't actually change the source
/// camera settings, resulting in the destination camera rendering using viewport dimensions but source camera's clipping planes.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour {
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
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen Y grows upward, so the viewport's bottom edge comes from bottomRight and its
			// height is top minus bottom. All four values are fractions of the screen, as
			// Camera.rect expects.
			Rect rect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width, (topLeftPos.y - bottomRightPos.y) / Screen.height);
			// The ortho size scales with the viewport's share of screen height. For example, a
			// viewport half the screen tall with fullSize 1 gives size 0.5.
			float size = fullSize * rect.height;

			// Assign only on change, so an unchanged frame leaves the camera untouched.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
