/*
 * Spawns enemies, obstacles and coin pickups at the bottom of the screen on repeating timers, and
 * shows the player's selected parachute and suit. Start reads spawn intervals, selections and suit
 * HP from DataManager and pushes the health into mainUIScript. The timers fire from the start but
 * spawn nothing until mainUIScript sets startSpawn at the end of the opening fall. The coin count
 * in mainUIScript decides which prefabs can spawn and when the level-up sound plays, and the swipe
 * methods briefly swap the suit for a swipe pose.
 */
using UnityEngine;
using System.Collections.Generic;

public class gameManager : MonoBehaviour {

	public GameObject[] addOns;
	public GameObject[] enemies;
	public GameObject[] obstacles;

	public static gameManager instance;
	
	List<GameObject> prefabList = new List<GameObject>();
	/// <summary>
	/// Gates every spawn timer; the timers keep running while it is false.
	/// </summary>
	public bool startSpawn;

	[Space(20)]
	[Header("- Swipe Animation -")]
	public GameObject[] leftSwipe;
	public GameObject[] rightSwipe;
	
	[Space(20)]
	[Header("- Parachute -")]
	public GameObject[] parachutes;
	
	[Space(20)]
	[Header("- Suits -")]
	public GameObject[] suits;

	[Space(20)]
	[Header("- openPera % soldier -")]
	public GameObject[] openPera;
	public GameObject[] openSoldier;

	[Space(20)]
	[Header("- Audio -")]
	public GameObject levelUpAudioObj;

    // Use this for initialization
	void Awake () {
		instance = this;

	}
	
	void Start () {
		instance = this;

		// The first calls run at once. The intervals come from DataManager, so it must already
		// exist when this scene starts.
		InvokeRepeating("generateEnemy", 0, DataManager.instance.spawningEnemies);
        InvokeRepeating("generateObstacles", 0, DataManager.instance.spawningObstacles);
        InvokeRepeating("generateCoins", 0, DataManager.instance.spawningCoins);

		// Selections are 1-based, hence the -1; each of these arrays needs an entry for every
		// selectable item.
		parachutes[DataManager.instance.currentSelectedParachute-1].SetActive(true);
		suits[DataManager.instance.currentSelectedSuit-1].SetActive(true);

		openPera[DataManager.instance.currentSelectedParachute-1].SetActive(true);
		openSoldier[DataManager.instance.currentSelectedSuit-1].SetActive(true);

		// Needs suitHP already filled by DataManager.Start; the slider's maximum matches it, so a
		// full bar means full health.
		mainUIScript.instance.health = DataManager.instance.suitHP[DataManager.instance.currentSelectedSuit-1];
		mainUIScript.instance.playerHealthSlider.maxValue = DataManager.instance.suitHP[DataManager.instance.currentSelectedSuit-1];
    }

	/// <summary>
	/// Cancels and restarts the three timers so they pick up DataManager's current intervals.
	/// </summary>
	void revokeInvoke(){
		CancelInvoke("generateEnemy");
		CancelInvoke("generateObstacles");
		CancelInvoke("generateCoins");


		InvokeRepeating("generateEnemy", 0, DataManager.instance.spawningEnemies);
        InvokeRepeating("generateObstacles", 0, DataManager.instance.spawningObstacles);
        InvokeRepeating("generateCoins", 0, DataManager.instance.spawningCoins);

	}
	
	
	// Update is called once per frame
	void Update () {

		// Keeps the level-up sound on during every frame in which the coin count equals the
		// level-2 threshold.
		if(mainUIScript.instance.Coins == DataManager.instance.level2Up_coinsNeeded)
		{
			levelUpAudioObj.SetActive(true);

			print("Coinshere");

		}		
	}

	/// <summary>
	/// The enemy pool widens as coins reach each threshold. Later blocks overwrite clone, so the
	/// highest threshold reached wins, which assumes ascending thresholds. Random.Range(0, n)
	/// excludes n.
	/// </summary>
	void generateEnemy () {
		if (startSpawn){

			Vector3 spawnPosition = new Vector3(Random.Range(-3.5f,3.5f), -5,0);
			// Moves this spawner as well. A copy made from a prefab takes the prefab's position,
			// which is why each prefab is moved before cloning.
			transform.position = spawnPosition;

			GameObject clone = enemies[0];


			if (mainUIScript.instance.Coins >= DataManager.instance.level1Up_coinsNeeded){
					enemies[0].transform.position= spawnPosition;
					clone = enemies[0];
			}

			if (mainUIScript.instance.Coins >= DataManager.instance.level2Up_coinsNeeded){
					enemies[1].transform.position = spawnPosition;
					// Random.Range(0,2) picks enemies[0] or enemies[1]; each later tier widens the
					// pick by one.
					clone = enemies[Random.Range(0,2)];

					// Fires only when a spawn tick lands on the exact threshold; stopLevelUpAudio
					// turns the sound off 2 seconds later.
					if(mainUIScript.instance.Coins == DataManager.instance.level2Up_coinsNeeded)
					{
						print("coin Count2 "+mainUIScript.instance.Coins);
						print("Coinshere");
						levelUpAudioObj.SetActive(true);
						Invoke("stopLevelUpAudio",2f);

					}
			}

			if (mainUIScript.instance.Coins >= DataManager.instance.level3Up_coinsNeeded){
					enemies[2].transform.position = spawnPosition;
					clone = enemies[Random.Range(0,3)];

					if(mainUIScript.instance.Coins == DataManager.instance.level3Up_coinsNeeded)
					{
						print("coin Count3 "+mainUIScript.instance.Coins);
						levelUpAudioObj.SetActive(true);
						Invoke("stopLevelUpAudio",2f);
					}
			}

			if (mainUIScript.instance.Coins >= DataManager.instance.level4Up_coinsNeeded){
					enemies[3].transform.position = spawnPosition;
					clone = enemies[Random.Range(0,4)];

					if(mainUIScript.instance.Coins == DataManager.instance.level4Up_coinsNeeded)
					{
						print("coin Count4 "+mainUIScript.instance.Coins);
						levelUpAudioObj.SetActive(true);
						Invoke("stopLevelUpAudio",2f);

					}
			}

			if (mainUIScript.instance.Coins >= DataManager.instance.level5Up_coinsNeeded){
					enemies[4].transform.position = spawnPosition;
					clone = enemies[Random.Range(0,5)];

					if(mainUIScript.instance.Coins == DataManager.instance.level5Up_coinsNeeded)
					{
						print("coin Count5 "+mainUIScript.instance.Coins);
						levelUpAudioObj.SetActive(true);
						Invoke("stopLevelUpAudio",2f);

					}
			}

			Instantiate(clone);

		}	
	}
	
	void generateObstacles () {
		if (startSpawn)	{

			Vector3 spawnPosition = new Vector3(Random.Range(-3.5f,3.5f), -5, 0);
			transform.position = spawnPosition;
			GameObject clone = obstacles[0];
			
			// Obstacles unlock one step later than enemies: level 1 uses >= but the rest use >, so
			// at exactly the level-2 threshold only obstacles[0] can spawn. Random.Range(0,1) is
			// always 0.
			if (mainUIScript.instance.Coins >= DataManager.instance.level1Up_coinsNeeded){
					obstacles[0].transform.position = spawnPosition;
					clone =  obstacles[Random.Range(0,1)];
			}
			if (mainUIScript.instance.Coins > DataManager.instance.level2Up_coinsNeeded){
					obstacles[1].transform.position = spawnPosition;
					clone =  obstacles[Random.Range(0,2)];
			}
			if (mainUIScript.instance.Coins > DataManager.instance.level3Up_coinsNeeded){
					// Tiers 3 and 4 place their prefabs at the fixed x positions 2.5 and -2.5
					// instead of a random x.
					obstacles[2].transform.position = new Vector3(2.5f,-5, 0);
					clone =  obstacles[Random.Range(0,3)];
			}
			if (mainUIScript.instance.Coins > DataManager.instance.level4Up_coinsNeeded){
					obstacles[3].transform.position = new Vector3(-2.5f,-5, 0);
					clone =  obstacles[Random.Range(0,4)];
			}

			Instantiate(clone);
		}
	}
	
	void generateCoins () {
		if (startSpawn)	{

			// Integer Random.Range excludes the upper bound, so each addOns index is equally
			// likely.
			int addOnIndex = Random.Range(0,addOns.Length);

			if (addOnIndex == addOns.Length){
					addOnIndex = addOns.Length-1;
			}

			// Coins use a narrower x range (±2.5) than enemies and obstacles (±3.5).
			Vector3 spawnPosition = new Vector3(Random.Range(-2.5f,2.5f), -5, 0);
			transform.position = spawnPosition;
			
			addOns[addOnIndex].transform.position = spawnPosition;
			Instantiate(addOns[addOnIndex]);

		}
	}

	/// <summary>
	/// Hides the suit and shows the leftSwipe pose for the selected suit; stopSwipeAnim restores
	/// the suit half a second later.
	/// </summary>
	public void playSwipeAnimRight(){
		suits[DataManager.instance.currentSelectedSuit-1].SetActive(false);
		rightSwipe[DataManager.instance.currentSelectedSuit-1].SetActive(false);
		leftSwipe[DataManager.instance.currentSelectedSuit-1].SetActive(true);

		
		Invoke("stopSwipeAnim",0.5f);

	}
	
	/// <summary>
	/// Same steps as playSwipeAnimRight, but shows the rightSwipe pose.
	/// </summary>
	public void playSwipeAnimLeft(){
		suits[DataManager.instance.currentSelectedSuit-1].SetActive(false);
		leftSwipe[DataManager.instance.currentSelectedSuit-1].SetActive(false);
		rightSwipe[DataManager.instance.currentSelectedSuit-1].SetActive(true);
		Invoke("stopSwipeAnim",0.5f);
	}
	// Invoked to return to the normal swipe mode
	public void stopSwipeAnim(){
		
		leftSwipe[DataManager.instance.currentSelectedSuit-1].SetActive(false);
		rightSwipe[DataManager.instance.currentSelectedSuit-1].SetActive(false);
		suits[DataManager.instance.currentSelectedSuit-1].SetActive(true);


	}

	 /// <summary>
	 /// Scheduled 2 seconds after each level-up trigger in generateEnemy.
	 /// </summary>
	 void stopLevelUpAudio(){
     levelUpAudioObj.SetActive(false);
     print("coin Count "+mainUIScript.instance.Coins);
	}



}
