using UnityEngine;

/// <summary>
/// Marks the boss's fire point. Enemy finds it with GetComponentInChildren and fires BossBullet from
/// its position.
/// </summary>
public class PoitFire : MonoBehaviour {

}
