using UnityEngine;

/// <summary>
/// Keeps the rulebook's current page.
/// </summary>
public class UserManualControllerScript : MonoBehaviour {
	public int currentPageIdx;
}
