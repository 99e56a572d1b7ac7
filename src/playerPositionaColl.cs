/*
 * Drives the player. Each frame, the player's x position wraps between the swipe boundaries. Shoot
 * fires one bullet from the first active weapon. Collisions apply damage, collect coins or start a
 * shield. Hazards only cost health while the parachute is open; otherwise any hit starts a falling
 * blink and ends the run. gameOver stops the timer, spawning and swiping, banks coins in
 * PlayerPrefs and later shows the game-over panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerPositionaColl : MonoBehaviour {
    public GameObject timerManagementObj;
    public mainUIScript mainScript;
    public GameObject[] bulletPrefab;
    private float shotDelta = 0.0f;
    public float timeDifference;
    public GameObject idleAnimation,shootAnimation,puff_anim, anim_hit,parachute,jumpAnim,guns,ShieldEffect1,ShieldEffect2;
    public int coinsOnGameOver = 0;
    public int coinsOnContinue = 0;

    public GameObject btn_shoot;
    public GameObject[] shootSound;
    public GameObject gameOverSound;

    void Start () {
        gameOverSound.SetActive(false);
       

	}


    /// <summary>
    /// Tick counter for the blink coroutines, reset to 0 when it reaches 8.
    /// </summary>
    int blinkTicks;

    // Update is called once per frame
    void Update () {

        // Leaving one side moves the player to the other edge with y and z kept, so an x below
        // leftBoundry jumps straight to rightBoundry.
        if (transform.position.x < swipeDetection.instance.leftBoundry) {
            transform.position = new Vector3(swipeDetection.instance.rightBoundry, transform.position.y, transform.position.z);
        } else if (transform.position.x > swipeDetection.instance.rightBoundry) {
            transform.position = new Vector3(swipeDetection.instance.leftBoundry, transform.position.y, transform.position.z);
        }

    }

    void showIdle() {
        
    }


   
    public void Shoot () {

        // This log reads index 1, so weaponsStates must hold at least two entries or Shoot throws
        // before firing.
        print("weaponsStates"+DataManager.instance.weaponsStates[1]);
        
        // The first state equal to 1 picks the prefab and the sound at the same index. The break
        // limits each call to one bullet, and nothing fires if no state is 1.
        for (int i=0; i<DataManager.instance.weaponsStates.Length; i++) {
            if (DataManager.instance.weaponsStates[i] == 1) {
                GameObject bulletPrefabInstance = Instantiate(bulletPrefab[i]);
                bulletPrefabInstance.transform.position = transform.position - new Vector3(0f, 0.5f);
                print("weaponsStates"+DataManager.instance.weaponsStates[i]);
                shootSound[i].SetActive(true);
                // Each shot schedules its own reset, so an earlier reset can cut a later shot's
                // sound short.
                Invoke("stopShootSound", 0.3f);
                break;
            } 
        }
    }

    void stopShootSound() {
        // Switches off every shoot sound, not only the one played, and only while the player is
        // active in the hierarchy.
        for(int i=0; i<shootSound.Length;i++) {
            if (gameObject.activeInHierarchy) {
                shootSound[i].SetActive(false);
            }
        }

    }

  



    void OnCollisionEnter2D(Collision2D col) {

        print("collision");
        // After a fatal hit the collider stays on until the player is gone; no hazard ends the run again.
        bool dead = IsInvoking("gameOver") || mainScript.health == 0;

        // The harmful, fireball and bullet_E hits differ only in the component that supplies
        // damageToPlayer. If the collider lacks it, GetComponent returns null and the read throws.
        if (!dead && col.collider.tag == "harmful") {

            if (swipeDetection.instance.parachuteOpen) {

                // The comparison is strictly greater-than. Health 3 with damage 1 leaves 2 and a
                // red flash, but health 1 with damage 1 is fatal: health goes to 0 and gameOver
                // runs 0.1 s later.
                if (mainScript.health > col.collider.GetComponent<moveUpItween>().damageToPlayer) {
                    mainScript.health -= col.collider.GetComponent<moveUpItween>().damageToPlayer;
                    gameManager.instance.stopSwipeAnim();
                    StartCoroutine(getDamage());
                }
                else {
                    mainScript.health = 0;
                    Invoke("gameOver",0.1f);
                }
            }
            else {
                // Without the parachute any hit is fatal whatever the health. Each jump child's
                // Animator is removed so its pose freezes, and during the 1 second before gameOver
                // IsInvoking keeps the player counted as dead.
                iTween.ColorTo(idleAnimation, iTween.Hash("r", 1, "g", 0, "b", 0, "time", 0.3f));
                foreach (Transform item in jumpAnim.transform) {
                    Destroy(item.GetComponent<Animator>());

                }

                StartCoroutine(blinkToDeathFalling());

                Invoke("gameOver", 1f);

            }

        }

        

        if (!dead && col.collider.tag == "fireball") {
            if (swipeDetection.instance.parachuteOpen) {

                if (mainScript.health > col.collider.GetComponent<fireBallDragon>().damageToPlayer) {
                    mainScript.health -= col.collider.GetComponent<fireBallDragon>().damageToPlayer;
                    gameManager.instance.stopSwipeAnim();
                    StartCoroutine(getDamage());
                }
                else {
                    mainScript.health = 0;
                    Invoke("gameOver", 0.1f);
                }
            }
            else {
                iTween.ColorTo(idleAnimation, iTween.Hash("r", 1, "g", 0, "b", 0, "time", 0.3f));
                foreach (Transform item in jumpAnim.transform) {
                    Destroy(item.GetComponent<Animator>());

                }
                StartCoroutine(blinkToDeathFalling());
                Invoke("gameOver",1f);
            }
        }
            
           


        


        if (!dead && col.collider.tag == "bullet_E") {
            if (swipeDetection.instance.parachuteOpen) {

                if (mainScript.health > col.collider.GetComponent<Bullet>().damageToPlayer) {
                    mainScript.health -= col.collider.GetComponent<Bullet>().damageToPlayer;
                    gameManager.instance.stopSwipeAnim();
                    StartCoroutine(getDamage());
                }
                else {
                    mainScript.health = 0;
                    Invoke("gameOver", 0.1f);
                }
            }
            else {
                iTween.ColorTo(idleAnimation, iTween.Hash("r", 1, "g", 0, "b", 0, "time", 0.3f));
                foreach (Transform item in jumpAnim.transform) {
                    Destroy(item.GetComponent<Animator>());

                }
                StartCoroutine(blinkToDeathFalling());
                Invoke("gameOver", 1f);
            }
        }

        else if (col.collider.tag == "collective") {
            // To collect a coin, its sprite is hidden and its mover removed so it stops, its first
            // child is shown, and the coin is destroyed two seconds later.
            mainScript.Coins +=1;
            AudioManager.instance.PlayCoinSound();
            Destroy(col.collider.gameObject, 2f);
            col.collider.GetComponent<SpriteRenderer>().enabled = false;
            Destroy(col.collider.GetComponent<moveUpItween>());
            col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
           print(col.gameObject.transform.GetChild(0).name) ;
        }

        else if (col.collider.tag == "shield") {
            StartCoroutine(onShieldPickup());
            AudioManager.instance.PlayShieldSound();
        }

    }

    IEnumerator getDamage() {
        // The 0.31 s wait outlasts the 0.2 s red tween, so the fade back to white starts only
        // after the red has finished.
        iTween.ColorTo(idleAnimation, iTween.Hash("r", 1, "g", 0, "b", 0, "time", 0.2f));
        yield return new WaitForSeconds(0.31f);
        iTween.ColorTo(idleAnimation, iTween.Hash("r", 1, "g", 1, "b", 1, "time", 0.2f));

    }

    void afterHitAnim() {

        // Swaps the hit animation back to idle only while the parachute is open.
        if (swipeDetection.instance.parachuteOpen) {
            anim_hit.SetActive(false);
            idleAnimation.SetActive(true);
        }

        
    }





    void gameOver() {


        // Zeroing health keeps later collisions treating the player as dead once the pending
        // Invoke has already run.
        mainScript.health = 0;
        btn_shoot.SetActive(false);
        mainScript.coinsGameOver.text = mainScript.Coins.ToString();
        mainScript.scoreGameOver.text = timeManagement.instance.txt_time.text;
        Invoke("ongameOver", 1.7f);
        puff_anim.transform.position = gameObject.transform.position;
        puff_anim.SetActive(true);
        StartCoroutine(blinkToDeath());
        timerManagementObj.SetActive(false);
        iTween.ColorTo(idleAnimation, iTween.Hash("r", 1, "g", 0, "b", 0, "time", 0.3f));
        gameManager.instance.startSpawn = false;
        // The puff is cloned after it has been moved and activated, so the copy appears at the
        // player's position and stays after ongameOver hides the original.
        Instantiate(puff_anim);
        coinsOnGameOver = mainScript.Coins;
        print("total coins on game over " + mainScript.Coins);
        // Banks the run's coins. A missing TotalCoins reads as 0, so a stored 40 plus a run of 7
        // saves 47.
        PlayerPrefs.SetInt("coinsOnContinue", mainScript.Coins);
        PlayerPrefs.SetInt("TotalCoins", (PlayerPrefs.GetInt("TotalCoins") + coinsOnGameOver));
        DataManager.instance.totalCoins = PlayerPrefs.GetInt("TotalCoins");
        PlayerPrefs.Save();

        swipeDetection.instance.startSwipe = false;
        gameOverSound.SetActive(true);
    }

    void ongameOver() {
        mainScript.gameOverPanel.SetActive(true);
        puff_anim.SetActive(false);
    }

    public IEnumerator blinkToDeath () {
        yield return new WaitForSeconds(0.15f);
        

        if (idleAnimation.activeInHierarchy) {
            idleAnimation.SetActive(false);
            parachute.SetActive(false);
            guns.SetActive(false);
        }

         // Shared by both blink coroutines. After 8 ticks at 0.15 seconds (about 1.2
         // seconds) the player is deactivated.
         blinkTicks += 1;
        if (blinkTicks == 8) {
            blinkTicks = 0;
            
            // Deactivating the object also stops every coroutine on it, including the other blink
            // loop if it is still running.
            gameObject.SetActive(false);
            }
        else {
            StartCoroutine(blinkToDeath());
        }

    }

    public IEnumerator blinkToDeathFalling () {
        yield return new WaitForSeconds(0.15f);
        

        // Toggles the jump animation each tick, so it flickers every 0.15 s until the shared
        // counter reaches 8.
        if (jumpAnim.activeInHierarchy) {
            jumpAnim.SetActive(false);


        }

        else {
            jumpAnim.SetActive(true);
        }

        blinkTicks += 1;
        if (blinkTicks == 8) {
            gameObject.SetActive(false);
            blinkTicks = 0;
        }
        else {
            StartCoroutine(blinkToDeathFalling());
        }

    }

    void enablecolliders() {
    }

    // shield

    IEnumerator onShieldPickup() {
        // For 5 seconds the box collider is off, so it registers no hits or pickups while the
        // scroll speed is doubled. No second shield can arrive through it mid-effect, which keeps
        // the doubling and halving paired.
        GetComponent<BoxCollider2D>().enabled = false;
        ShieldEffect1.SetActive(true);
        ShieldEffect2.SetActive(true);
        scrollBG.instanceScrollBg.speed *= 2;

      

       


        yield return new WaitForSeconds(5);
        GetComponent<BoxCollider2D>().enabled = true;
        ShieldEffect1.SetActive(false);
        ShieldEffect2.SetActive(false);
        scrollBG.instanceScrollBg.speed /= 2;
      
    }


    

}
