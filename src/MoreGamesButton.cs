using UnityEngine;

/// <summary>
/// The popup's button to more games.
/// </summary>
public class MoreGamesButton : MonoBehaviour {
}
