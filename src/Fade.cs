/*
 * Drives a full-screen black Image that fades in or out, kept as one persistent overlay across
 * scenes through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Fade : MonoBehaviour {

	public static Fade instance = null;
	public GameObject parent;
	
	// Update is called once per frame
	public void Update ()
	{
	}


	void Awake()
	{
		// Runs before the duplicate check, so each loaded scene's copy resets the time scale to 1.
		Time.timeScale = 1;
		if (instance == null) 
		{
			
			instance = this;}
		else
		{
			// A later load of the scene brings its own overlay; the first one stays.
			Destroy(parent);
			return;
		}
		DontDestroyOnLoad(parent);

	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void fadeInFunction ()
	{
		gameObject.GetComponent<Image>().enabled = true;
		gameObject.GetComponent<Image>().color = new Color (0f, 0f, 0f, 0f);
		StartCoroutine(fadeIn());

	}

	public void fadeOutFunction ()
	{
		gameObject.GetComponent<Image>().enabled = true;
		gameObject.GetComponent<Image>().color = new Color (0f, 0f, 0f, 1f);
		StartCoroutine(fadeOut());

	}
	
	/// <summary>
	/// Each step waits for the end of the frame, lowers alpha by 0.01 and starts a fresh copy of
	/// itself. A full fade therefore takes about 100 frames whatever the frame time, and the image
	/// is disabled once alpha is 0.01 or less.
	/// </summary>
	public IEnumerator fadeOut ()
	{
		yield return new WaitForEndOfFrame();
		GetComponent<Image>().color -= new Color (0f, 0f, 0f, 0.01f);
		
		if(GetComponent<Image>().color.a > 0.01f)
		{
			StartCoroutine(fadeOut());
		}
		else
			gameObject.GetComponent<Image>().enabled  = false;
		
		
	}
	
	/// <summary>
	/// Mirrors fadeOut but stops at alpha 0.99 or more and leaves the image enabled, covering the
	/// screen.
	/// </summary>
	public IEnumerator fadeIn ()
	{
		yield return new WaitForEndOfFrame();
		GetComponent<Image>().color+= new Color (0f, 0f, 0f, 0.01f);
		
		if(GetComponent<Image>().color.a < 0.99f)
		{
			StartCoroutine(fadeIn());
		}
		
		
	}
	

}
