/*
 * Moves a spawned object by tween, choosing the path from a substring of its GameObject name, and
 * destroys the object when the tween ends. Birds, dragons and planes drift to a random x within 10
 * units of their start as they move to y 10, and turn to face that way. Coins rise to y 25 more
 * slowly. die swaps the sprite for its death animation objects before removal, and collisions
 * flash a hit effect for a tenth of a second.
 */
using UnityEngine;

public class moveUpItween : MonoBehaviour {

    /// <summary>
    /// Every spawned object overwrites this in Awake, so it points at whichever object woke most
    /// recently.
    /// </summary>
    public static moveUpItween instance;

    public GameObject[] dieAnim;

    public float time = 2f;
    public float health = 5;
    public int damageToPlayer = 10;
    public bool dragonFlip;
    public GameObject obsEnmHitEffect;
    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        // The name checks run in order, so a name holding both "bird" and "Coin" takes the bird
        // path.
        if (gameObject.name.Contains("bird"))
        {
            // Example: starting at x 4, the target lies between -6 and 14, and a target above 4
            // flips the sprite.
            float random = Random.Range(gameObject.transform.position.x - 10, gameObject.transform.position.x + 10);

            if (gameObject.transform.position.x < random)
            {
                gameObject.GetComponent<SpriteRenderer>().flipX = true;
            }
            // oncomplete names the destroy method as a string, so renaming destroy leaves finished
            // tweens alive. With the default time of 2, the move takes 4 seconds.
            iTween.MoveTo(gameObject, iTween.Hash("y", 10, "x", random, "time", time * 2, "easetype", "linear", "oncomplete", "destroy", "oncompletetarget", gameObject));

        }
        else if (gameObject.name.Contains("Coin"))
        {
            print("its is hereeee");

            // Example: time 2 gives a 7-second rise.
            iTween.MoveTo(gameObject, iTween.Hash("y", 25, "time", time * 3.5f, "easetype", "linear", "oncomplete", "destroy", "oncompletetarget", gameObject));
        }
        else if (gameObject.name.Contains("dragon"))
        {
            dragonFlip = false;
            print("its is hereeee");

            float random = Random.Range(gameObject.transform.position.x - 10, gameObject.transform.position.x + 10);

            if (gameObject.transform.position.x < random)
            {
                gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
                dragonFlip = true;
            }
            iTween.MoveTo(gameObject, iTween.Hash("y", 10, "x", random, "time", time * 2, "easetype", "linear", "oncomplete", "destroy", "oncompletetarget", gameObject));
        }
        else if (gameObject.name.Contains("plane"))
        {
            dragonFlip = false;
            print("its is hereeee");

            float random = Random.Range(gameObject.transform.position.x - 10, gameObject.transform.position.x + 10);

            // The test is the reverse of the dragon's, so planes flip when moving left; both set
            // dragonFlip to record that the scale was negated.
            if (gameObject.transform.position.x > random)
            {
                gameObject.transform.localScale = new Vector3(-gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
                dragonFlip = true;
            }
            iTween.MoveTo(gameObject, iTween.Hash("y", 10, "x", random, "time", time * 2, "easetype", "linear", "oncomplete", "destroy", "oncompletetarget", gameObject));
        }
        else
        {
            // Any other name moves only vertically to y 10.
            iTween.MoveTo(gameObject, iTween.Hash("y", 10, "time", time * 2, "easetype", "linear", "oncomplete", "destroy", "oncompletetarget", gameObject));
        }
    }
	
	// Update is called once per frame
	void Update () {

        
    }
    /// <summary>
    /// With death animation objects assigned, the object stays alive for 0.9 seconds so they can
    /// play; a null array destroys it at once.
    /// </summary>
    public void die()
    {
        if(dieAnim!=null) {
            for (int i = 0; i < dieAnim.Length; i++)
            {
                dieAnim[i].gameObject.SetActive(true);

            }
            // Only the SpriteRenderer is removed, so the main sprite disappears while the
            // animation children stay visible.
            Destroy(GetComponent<SpriteRenderer>());
            Invoke("destroy", 0.9f);
        }
        else
        Destroy(this.gameObject);
    }
    void destroy()
    {
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        print("collision ho gai");
        obsEnmHitEffect.SetActive(true);
        // Every collision re-enables the effect, and stopObsEnmHitEffect hides it 0.1 seconds
        // later through a name-string Invoke.
        Invoke("stopObsEnmHitEffect", 0.1f);
    }
    public void stopObsEnmHitEffect()
    {
        obsEnmHitEffect.SetActive(false);
    }
}
