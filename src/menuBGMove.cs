using UnityEngine;

public class menuBGMove : MonoBehaviour {

    public float speed;
    // Use this for initialization
    void Start () {
        // Overrides any inspector value.
        speed = 0.1f;
	}
	
	// Update is called once per frame
	void Update () {
        // At 0.1 the offset reaches 1.0, one full texture height, after 10 s. It keeps growing, so
        // the texture must wrap.
        Vector2 bgOffset = new Vector2(0, Time.time* speed);
        GetComponent<MeshRenderer>().material.mainTextureOffset = bgOffset;
    }
}
