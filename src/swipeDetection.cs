using UnityEngine;

/// <summary>
/// Once the fall ends, a horizontal swipe moves the player sideways at the equipped parachute's
/// speed. Also opens the parachute.
/// </summary>
public class swipeDetection : MonoBehaviour {

	public static swipeDetection instance;

	public bool startSwipe;
	public bool parachuteOpen;
	public float leftBoundry = -3.5f;
	public float rightBoundry = 3.5f;
	public float swipeDistance = 2;
	public float minSwipeLength = 50;

	Vector3 pressPosition;
	float distanceLeft;
	float direction;

	void Awake () {
		instance = this;
	}

	void Update () {
		if (startSwipe) {
			if (Input.GetMouseButtonDown(0)) {
				pressPosition = Input.mousePosition;
			}
			Vector3 swipe = Input.mousePosition - pressPosition;
			if (Input.GetMouseButtonUp(0) && Mathf.Abs(swipe.x) > minSwipeLength && Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y)) {
				distanceLeft = swipeDistance;
				if (swipe.x < 0) {
					direction = -1;
					gameManager.instance.playSwipeAnimLeft();
				} else {
					direction = 1;
					gameManager.instance.playSwipeAnimRight();
				}
			}
		}

		// The parachute's speed stat is the sideways speed in units per second.
		if (distanceLeft > 0) {
			float step = Mathf.Min(distanceLeft, DataManager.instance.parachuteSP[DataManager.instance.currentSelectedParachute - 1] * Time.deltaTime);
			distanceLeft -= step;
			mainUIScript.instance.player.transform.position += new Vector3(direction * step, 0);
		}
	}

	public void openParachute () {
		parachuteOpen = true;
		mainUIScript.instance.btn_parachute.SetActive(false);
		playerPositionaColl player = mainUIScript.instance.player.GetComponent<playerPositionaColl>();
		player.jumpAnim.SetActive(false);
		player.idleAnimation.SetActive(true);
		player.parachute.SetActive(true);
		player.guns.SetActive(true);
	}
}
