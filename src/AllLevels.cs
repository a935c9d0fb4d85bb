using UnityEngine;

/// <summary>
/// Prefab holding the game's levels; ProjectConfig refers to it.
/// </summary>
public class AllLevels : MonoBehaviour {
}
