/*
 * Shows one child of this object at a time as a page and moves between pages with the left and
 * right buttons.
 */
using UnityEngine;

public class Pager : MonoBehaviour {

	public int currentItem = 0; public static Pager instance;


    public GameObject leftBtn;
    public GameObject rightBtn;


    void Awake(){
    	instance = this;
    }
	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update () {

	}

	/// <summary>
	/// Hides every child, then shows the one at element; an index outside the child range throws.
	/// </summary>
	void showElement (int element){
		foreach(Transform childTran in transform){
			childTran.gameObject.SetActive (false);
		}

		transform.GetChild (element).gameObject.SetActive (true);

	}

	public void nextElement(){
        rightBtn.SetActive(true);
        leftBtn.SetActive(true);

        // Checked before the increment: moving from page 8 to page 9 hides the right button, so 9
        // acts as the last page.
        if (currentItem == 8)
        {
            rightBtn.SetActive(false);
        }

		if (currentItem < transform.childCount -1) {
			currentItem ++;
			showElement (currentItem);
		}

	}

	public void prevElement(){
        leftBtn.SetActive(true);
        rightBtn.SetActive(true);

        // Likewise, moving from page 1 to page 0 hides the left button.
        if (currentItem == 1)
        {
            leftBtn.SetActive(false);
        }

		if (currentItem > 0) {
			currentItem --;
			showElement (currentItem);
		}
	}

    public void setFalseLeftBtn()
    {
        leftBtn.SetActive(false);
        rightBtn.SetActive(true);
    }
}
