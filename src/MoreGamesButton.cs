using UnityEngine;

public class MoreGamesButton : MonoBehaviour {
}
