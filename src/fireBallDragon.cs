using UnityEngine;

/// <summary>
/// A dragon's fireball: a collider tagged fireball that hurts the player by damageToPlayer.
/// </summary>
public class fireBallDragon : MonoBehaviour {

	public int damageToPlayer = 20;
}
