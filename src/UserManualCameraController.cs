using System.Collections;
using UnityEngine;

public class UserManualCameraController : MonoBehaviour
{
    public Vector3 targetPosition;
    public float targetCameraSize;
    public float normalCameraSize;
    public float targetAspect;

    public float positionSpeed = 1f;

    public void ShowManualPage(GameObject manualPage)
    {
        // Snaps at once; matching targetPosition also ends any running MoveCamera loop.
        gameObject.transform.position = new Vector3(manualPage.transform.position.x - 1, 200, manualPage.transform.position.z - 1);
        targetPosition = gameObject.transform.position;
    }

    public IEnumerator AnimateToManualPage(GameObject manualPage)
    {
        // Move the camera
        targetPosition = new Vector3(manualPage.transform.position.x - 1f, 200, manualPage.transform.position.z - 1);
        yield return StartCoroutine(MoveCamera());
    }

    private IEnumerator MoveCamera()
    {
        // MoveTowards returns the exact target once within one step, so this loop terminates. A
        // target changed mid-move is followed.
        while (targetPosition != gameObject.transform.position)
        {
            // positionSpeed is in world units per second.
            float step = positionSpeed * Time.deltaTime;

            Vector3 newPosition =
            Vector3.MoveTowards(
                gameObject.transform.position,
                targetPosition,
                step);

            gameObject.transform.position = newPosition;

            yield return null;
        }
    }

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        // determine the game window's current aspect ratio
        float windowaspect = (float)Screen.width / Screen.height;

        // compare it with the desired aspect ratio
        float scaleheight = windowaspect / targetAspect;

        // obtain camera component so we can modify its size
        Camera camera = GetComponent<Camera>();

        // if the window is narrower than desired, enlarge the view to keep the width visible
        if (scaleheight < 1.0f)
        {
            // Example: targetAspect 1.778 on a 4:3 window gives scaleheight 0.75, so size 5
            // becomes about 6.67.
            camera.orthographicSize = camera.orthographicSize * 1 / scaleheight;
        }

        // Records the size after the aspect correction.
        normalCameraSize = camera.orthographicSize;
        targetPosition = gameObject.transform.position;
        targetCameraSize = gameObject.GetComponent<Camera>().orthographicSize;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
