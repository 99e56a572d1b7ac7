using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the run's time in whole seconds while its object is active; gameOver reads txt_time as
/// the score.
/// </summary>
public class timeManagement : MonoBehaviour {

	public static timeManagement instance;
	public Text txt_time;
	float runTime;

	void Awake () {
		instance = this;
	}

	void Update () {
		runTime += Time.deltaTime;
		txt_time.text = ((int)runTime).ToString();
	}
}
