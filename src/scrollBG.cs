using UnityEngine;

/// <summary>
/// Shows the backdrop chosen in the settings (environment 1 day, else night) and scrolls its
/// texture at speed, which the shield changes while it runs.
/// </summary>
public class scrollBG : MonoBehaviour {

	public static scrollBG instanceScrollBg;
	public float speed = 0.1f;
	public GameObject day, night;
	MeshRenderer backdrop;
	float offset;

	void Awake () {
		instanceScrollBg = this;
	}

	void Start () {
		GameObject shown = DataManager.instance.environment == 1 ? day : night;
		shown.SetActive(true);
		backdrop = shown.GetComponent<MeshRenderer>();
	}

	void Update () {
		// Summed per frame, so a change of speed doesn't jump the texture.
		offset += Time.deltaTime * speed;
		backdrop.material.mainTextureOffset = new Vector2(0, offset);
	}
}
