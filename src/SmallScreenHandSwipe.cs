using UnityEngine;

public class SmallScreenHandSwipe : MonoBehaviour {
    public GameObject audioSource;
    public GameObject gameController;
    private Lean.LeanFinger draggingFinger;
    private int startCardIdx = -1;
    /// <summary>
    /// Replaced in Start with the SmallScreenHandLayer mask.
    /// </summary>
    public LayerMask layerMask = Physics.DefaultRaycastLayers;

    protected virtual void OnEnable() {
        print ("SmallScreenHand Swipe enabled.");

        if (Lean.LeanTouch.Fingers.Count > 0) {
            // Clear all recorded snapshots so we don't end up with two far away snapshots because we've re-enabled it
            Lean.LeanTouch.Fingers[0].ClearSnapshots(-1);
        }

        // Handlers are added on enable and removed on disable so a disabled hand never reacts to
        // touches.
        Lean.LeanTouch.OnFingerUp += OnFingerUp;
		Lean.LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable () {
        print ("SmallScreenHand Swipe disabled.");
		Lean.LeanTouch.OnFingerDown -= OnFingerDown;
		Lean.LeanTouch.OnFingerUp -= OnFingerUp;
		// The finger's lift is no longer heard, so its drag ends here.
		draggingFinger = null;
    }

    protected virtual void LateUpdate () {
		// If there is at most 1 card
		if (GetComponent<SmallScreenHandController> ().cardCount <= 1)
			return;

        // If there is a dragging finger
        if (draggingFinger != null) {
            Ray ray = draggingFinger.GetRay();
            RaycastHit hit = new RaycastHit();
            LayerMask cardLayerMask = LayerMask.GetMask("CardLayer");
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, cardLayerMask)) {
				bool foundCard = false;
				// Scans only the first cardCount slots, so hits on hidden slots are ignored.
				for (int a = 0; a < GetComponent<SmallScreenHandController>().cardCount && !foundCard; a++) {
					if (hit.collider.gameObject == GetComponent<SmallScreenHandController> ().cards[a]) {
						foundCard = true;
						if (startCardIdx != a) {
							print ("Currently over card " + (a+1));
							// Shifting by the distance moved keeps the card first touched under
							// the finger; startCardIdx is then updated so the next shift is
							// relative.
							GetComponent<SmallScreenHandController>().Shift(startCardIdx < 0 ? 0 : a-startCardIdx);
							startCardIdx = a;
						}
					}
				}
            }
        }
    }

    public void OnFingerDown(Lean.LeanFinger finger) {
		// Touches are ignored while the computer (Player2) is active, except in hotseat games.
		if (gameController.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player2 && gameController.GetComponent<GameControlScript>().gameType != GameTypeButton.GameTypes.Hotseat) {
			return;
        }

        Ray ray = finger.GetRay();
        RaycastHit hit = new RaycastHit();

        // A drag starts only when the touch first hits this hand's own collider; if no card is
        // under it, the first card the finger reaches becomes the start.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && hit.collider.gameObject == gameObject) {
            print("Beginning Rolodex Move");
            draggingFinger = finger;
            startCardIdx = -1;

            LayerMask cardLayerMask = LayerMask.GetMask("CardLayer");
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, cardLayerMask)) {
				bool foundCard = false;
				for (int a = 0; a < GetComponent<SmallScreenHandController>().cardCount && !foundCard; a++) {
					if (hit.collider.gameObject.Equals(GetComponent<SmallScreenHandController> ().cards[a])) {
						foundCard = true;
						print ("Move started on card " + (a+1));
						startCardIdx = a;
					}
				}
			}
        }
    }

    public void OnFingerUp(Lean.LeanFinger finger) {
        if (finger == draggingFinger) {
            print("Ending Rolodex Move");
            draggingFinger = null;
        }
    }

	void Start () {
		layerMask = LayerMask.GetMask("SmallScreenHandLayer");
	}
}
