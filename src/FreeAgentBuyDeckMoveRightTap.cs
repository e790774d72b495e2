using Lean;
using UnityEngine;

/// <summary>
/// Pages the deck one segment right when this arrow itself is tapped.
/// </summary>
public class FreeAgentBuyDeckMoveRightTap : MonoBehaviour
{
    public GameObject freeAgentBuyDeck;
	public LayerMask layerMask = -5; // All layers except "Ignore Raycast"

    protected virtual void OnEnable()
    {
        // Hook into the OnFingerTap event
        LeanTouch.OnFingerTap += OnFingerTap;
    }

    protected virtual void OnDisable()
    {
        // Unhook the OnFingerTap event
        LeanTouch.OnFingerTap -= OnFingerTap;
    }

    public void OnFingerTap(LeanFinger finger)
    {
        // Ignore fingers over the GUI
        if (finger.IsOverGui == false)
        {
            // Set up a ray that will go right through the fingerPosition
            Ray ray = finger.GetRay();
            RaycastHit hit = new RaycastHit();

            // The hit must be this object, so a tap on a card or on the other arrow does nothing
            // here.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && hit.collider.gameObject == this.gameObject)
            {
				freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController> ().AnimateRight ();
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        
    }
}
