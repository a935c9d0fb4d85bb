using UnityEngine;

/// <summary>
/// A level's configuration, kept as a component on the level's GameObject.
/// </summary>
public abstract class LevelConfigAbstract : MonoBehaviour {
}
