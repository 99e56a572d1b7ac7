/*
 * Rocks this object around x in an endless back-and-forth rotation.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {

	void Start () {
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
