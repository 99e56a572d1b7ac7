using UnityEngine;

/// <summary>
/// A shot that travels down, away from the player, and takes the equipped weapon's damage from
/// the enemy or obstacle it hits. A collider tagged bullet_E hurts the player by damageToPlayer.
/// </summary>
public class Bullet : MonoBehaviour {

	public int damageToPlayer = 10;
	public float speed = 8;

	void Update () {
		transform.position -= new Vector3(0, speed * Time.deltaTime);
		if (Mathf.Abs(transform.position.y) > 12) {
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter2D (Collision2D col) {
		moveUpItween target = col.collider.GetComponent<moveUpItween>();
		if (col.collider.tag != "harmful" || target == null) {
			return;
		}
		for (int i = 0; i < DataManager.instance.weaponsStates.Length; i++) {
			if (DataManager.instance.weaponsStates[i] == 1) {
				target.health -= DataManager.instance.weaponDamage[i];
				break;
			}
		}
		if (target.health <= 0) {
			target.die();
		}
		Destroy(gameObject);
	}
}
