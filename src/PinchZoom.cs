using UnityEngine;
using Lean;

/// <summary>
/// Lets one finger drag the camera across the manual page this component sits on, and two fingers
/// pinch-zoom it.
/// </summary>
public class PinchZoom : MonoBehaviour
{
    public GameObject mainCamera;

    // This stores the finger we're currently using when dragging
    private LeanFinger draggingFinger;
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
    public float minOrthographicSize = 10f;        // The minimum orthographic size.
    public float maxOrthogrpahicSize = 24f;        // The maximum orthographic size

	public float panSpeed = 10f;

    /// <summary>
    /// Subscribes to the static LeanTouch events while enabled; OnDisable must unhook them or a
    /// disabled page would keep receiving fingers.
    /// </summary>
    protected virtual void OnEnable()
    {
        // Hook into the OnFingerDown event
        LeanTouch.OnFingerDown += OnFingerDown;

        // Hook into the OnFingerUp event
        LeanTouch.OnFingerUp += OnFingerUp;
    }

    protected virtual void OnDisable()
    {
        // Unhook the OnFingerDown event
        LeanTouch.OnFingerDown -= OnFingerDown;

        // Unhook the OnFingerUp event
        LeanTouch.OnFingerUp -= OnFingerUp;
    }

    /// <summary>
    /// Runs in LateUpdate so the pan uses this frame's finger delta after touch input has been
    /// processed.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if (draggingFinger != null)
        {
            // Main camera
            Camera cam = mainCamera.GetComponent<Camera>();
			Vector2 fingerDelta = draggingFinger.DeltaScreenPosition;
			print ("FingerDelta = " + fingerDelta);
            // Print camera position before the move.
            print ("CameraPosition before move = " + cam.transform.localPosition);

            // Camera movement.
            // Ref: http://answers.unity3d.com/questions/411209/scroll-camera-by-swiping-on-the-touch-screen.html

            // Page dimensions for calculating bounds.
            float pageWidth = GetComponent<MeshRenderer>().bounds.size.x;
            // The page lies in the XZ plane, so its height is taken from the bounds' z size.
            float pageHeight = GetComponent<MeshRenderer>().bounds.size.z;
            print ("Tutorial Page width = " + pageWidth + " height = " + pageHeight);

            float camOrSize = cam.orthographicSize;
            // Half-width of the visible area in world units, since orthographicSize is half the
            // height. Example: size 10 on a 1920x1080 screen gives 10 * 1920 / 1080 = 17.8.
            float camXSize = camOrSize * Screen.width / Screen.height;

            // X coordinate translation.
            float minx = GetComponent<MeshRenderer>().bounds.center.x + ((camXSize) - pageWidth / 2);
            // Keeps the view edge inside the page. Example: centre 0, page width 60, half-width
            // 17.8 gives x limits of -12.2 to 12.2. If the view is wider than the page, min
            // exceeds max and Clamp pins x to the min value.
            float maxx = GetComponent<MeshRenderer>().bounds.center.x + (pageWidth / 2 - (camXSize));

            // Z coordinate translation.
            float minz = GetComponent<MeshRenderer>().bounds.center.z + ((camOrSize) - pageHeight / 2);
            float maxz = GetComponent<MeshRenderer>().bounds.center.z + ((pageHeight / 2) - (camOrSize));

            print("Camera Min X = " + minx + " Max X = " + maxx);
            print("Camera Min Z = " + minz + " Max Z = " + maxz);

            // Subtracting the delta moves the camera against the finger, so the page follows the
            // drag; a larger panSpeed gives a slower pan.
            Vector3 move = new Vector3(
                cam.transform.localPosition.x - fingerDelta.x / panSpeed,
                cam.transform.localPosition.y,
                cam.transform.localPosition.z - fingerDelta.y / panSpeed);

            if ((move.x < minx) || (move.x > maxx) ||
                (move.z < minz) || (move.z > maxz))
            {
                print("Camera Movement should be clamped!");
            }

            move.x = Mathf.Clamp(move.x, minx, maxx);
            move.z = Mathf.Clamp(move.z, minz, maxz);

            cam.transform.localPosition = move;
        }
    }

    /// <summary>
    /// Only a touch that starts outside the GUI and hits the ManualPages layer becomes the dragging
    /// finger; a later qualifying touch replaces it.
    /// </summary>
    public void OnFingerDown(LeanFinger finger)
    {
        // Was the finger not over the GUI?
        if (finger.StartedOverGui == false)
        {
            Ray ray = finger.GetRay();
            RaycastHit hit = new RaycastHit();

            int mask = LayerMask.GetMask("ManualPages");
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
            {
                // Record the finger so we can use it later.
                draggingFinger = finger;
            }
        }
    }

    /// <summary>
    /// Releasing any other finger leaves the current drag running.
    /// </summary>
    public void OnFingerUp(LeanFinger finger)
    {
        // Was the finger not over the GUI?
        if (finger.StartedOverGui == false)
        {
            // Was this the finger we used?
            if (finger == draggingFinger)
            {
                // Unassign it so we don't use it to drag the above object anymore.
                draggingFinger = null;
            }
        }
    }

    // Two-finger pinch zoom behaviour.
    void Update ()
    {
        // Number of touches is 2
		if(Input.touchCount == 2)
		{
            // Store both touches
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch
			Vector2 touchZeroPrevious = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevious = touchOne.position - touchOne.deltaPosition;

            // Find difference in distance between the previous frame
            // and the current frame.
			float deltaMagnitudesPrevious = (touchZeroPrevious - touchOnePrevious).magnitude;
			float deltaMagnitudesCurrent = (touchZero.position - touchOne.position).magnitude;
			// Positive when the fingers move closer together, which grows the size or field of
			// view and so zooms out.
			float deltaMagnitudesDiff = deltaMagnitudesPrevious - deltaMagnitudesCurrent;

			print ("deltaMagnitudeDiff = " + deltaMagnitudesDiff);
			
            // main = the game camera
			Camera cam = mainCamera.GetComponent<Camera>();
			if (cam.orthographic)
			{
                print("Initial orthographic size: " + cam.orthographicSize);
                // ... change the orthographic size based on the change in distance between the touches.
				cam.orthographicSize += deltaMagnitudesDiff * orthoZoomSpeed * Time.deltaTime;

				// Keep the orthographic size within its minimum and maximum.
				cam.orthographicSize = Mathf.Clamp(cam.orthographicSize, minOrthographicSize, maxOrthogrpahicSize);
                print("Updated orthographic size: " + cam.orthographicSize);
			}
			else
			{
                print("Initial field of view: " + cam.fieldOfView);
				// The field of view is kept strictly between 0 and 180 degrees, the range a
				// perspective camera can use.
				cam.fieldOfView += deltaMagnitudesDiff * perspectiveZoomSpeed * Time.deltaTime;
				cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, 0.1f, 179.9f);
                print("Updated field of view: " + cam.fieldOfView);
			}
		}
    }
}
