using UnityEngine;

/// <summary>
/// A hold on a pile shows its cards in the zoom panel.
/// </summary>
public class CardTap : MonoBehaviour {
}
