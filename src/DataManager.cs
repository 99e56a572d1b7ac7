/*
 * Holds game tuning values and the player's saved progress in one object that survives scene loads
 * and is reached through the static instance. Awake restores the selected environment, parachute
 * and suit from PlayerPrefs, writing defaults on first run. Start builds the stat and cost tables
 * for suits, weapons and parachutes from the base values. It then seeds or loads coins and item
 * states, and parses the saved state strings into the state arrays. saveData writes one state
 * array back as text, and the volume methods read and write their own PlayerPrefs keys.
 */
using UnityEngine;

public class DataManager : MonoBehaviour {

	/// <summary>
	/// Set in every Awake and read by the other scripts; it points at the most recently awoken
	/// DataManager.
	/// </summary>
	public static DataManager instance;

	[Space(20)]
	[Header("- Section  - Music & SFX")]
	public float musicLevel = 0;
	public float sfxLevel = 0;

	[Space(20)]
	[Header(" ")]
    public float spawningCoins = 0 ;
	public int spawningEnemies = 0;
	public int spawningObstacles =  0;

	/// <summary>
	/// Number of item tiers. Start fills this many entries of each stat, cost and state array, so
	/// each such array needs at least maxLevel slots, and maxLevel must not exceed the ten entries
	/// of the default state strings.
	/// </summary>
	public int maxLevel = 0;
	public int totalCoins = 0;

	/// <summary>
	/// Coin totals at which gameManager widens the enemy and obstacle pools; its checks assume they
	/// ascend from level1 to level5.
	/// </summary>
	public int level1Up_coinsNeeded = 0;
    public int level2Up_coinsNeeded = 0;
    public int level3Up_coinsNeeded = 0;
    public int level4Up_coinsNeeded = 0;
    public int level5Up_coinsNeeded = 0;

	[Space(20)]
    [Header("- Crafting  - Suits")]
    public float hpToCostFactor = 0;
    public float baseHP = 0;
    public int[] suitHP;
    public int[] suitCost;
    public string[] suitName;

    [Space(20)]
    [Header("- Crafting  - Weapons")]
    public float AtkToCostFactor = 0;
    public float baseATK = 0;
    public int[] weaponDamage;
    public int[] weaponCost;
    public string[] weaponName;
    
    [Space(20)]
    [Header("- Crafting  - Parachute")]
    public float SpeedToCostFactor = 0;
    public float baseSPEED = 0;
    public int[] parachuteSP;
    public int[] parachuteCost;
    public string[] parachuteName;

    [Space(20)]
    [Header("- Item Upgrade ")]
    public int[] weaponsStates;
    public int[] parachuteStates;
    public int[] suitStates;

    /// <summary>
    /// These are 1-based: gameManager subtracts 1 to index its parachute and suit arrays.
    /// </summary>
    public int currentSelectedSuit = 1;
	public int currentSelectedParachute = 1;

    [Space(20)]
    [Header("- Section  - In-App Purchases")]
	public float costOfSack = 0;
    public float costOfBag = 0;
    public float costOfChest = 0;

    public float amountOfSack = 0;
    public float amountOfBag = 0;
    public float amountOfChest = 0;

	[Space(20)]
    [Header("- BackGround")]
    public int environment = 0;

    void Awake(){
    	// Keeps this object alive across scene loads so the menu and game scenes share one data
    	// store.
    	DontDestroyOnLoad(gameObject);

	    instance = this;


        // On first run the environment defaults to 1 and is written out; after that the stored
        // value wins.
        if(!PlayerPrefs.HasKey("currentEnvironment"))
        {
        	environment = 1;
            PlayerPrefs.SetInt("currentEnvironment",environment);
            PlayerPrefs.Save();
        }else{
        	environment = PlayerPrefs.GetInt("currentEnvironment");
        }

		// Unlike the environment, the parachute and suit defaults come from the field values,
		// which the inspector may set.
		if(!PlayerPrefs.HasKey("currentParachute"))
        {
            PlayerPrefs.SetInt("currentParachute",currentSelectedParachute);
            PlayerPrefs.Save();
        }else{
        	currentSelectedParachute = PlayerPrefs.GetInt("currentParachute");
        }

        if(!PlayerPrefs.HasKey("currentSuit"))
        {
            PlayerPrefs.SetInt("currentSuit",currentSelectedSuit);
            PlayerPrefs.Save();
        }else{
        	currentSelectedSuit = PlayerPrefs.GetInt("currentSuit");
        }
	}

	void Start(){
        // Each tier's multiplier is 100^(1 + (i+1)/10) / 100, which equals 10^((i+1)/5): about
        // 1.585 for tier 0, 10 for tier 4 and 100 for tier 9. With baseHP 100 and hpToCostFactor
        // 2, suitHP[0] is (int)158.49 = 158 and suitCost[0] is round(316.98) = 317.
        for (int i = 0; i < maxLevel; i++)
        {
            // - - - Suits - - - عدد القطع يجب ان يساوي هذا العدد
            float percentageIncrease = ((10f + (i + 1)) / 10);
            float exponentialResult = Mathf.Pow(100f, percentageIncrease);
            float percentageIncreaseAfter = exponentialResult / 100;
            float IncreaseResult = percentageIncreaseAfter * baseHP;
            suitHP[i] = (int)IncreaseResult;
            suitCost[i] = Mathf.RoundToInt(IncreaseResult * hpToCostFactor);

            // - - - Weapons - - -
            float percentageIncrease2 = ((10f + (i + 1)) / 10);
            // Weapons and parachutes reuse the same multiplier with their own base value and cost
            // factor.
            float exponentialResult2 = Mathf.Pow(100f, percentageIncrease2);
            float percentageIncreaseAfter2 = exponentialResult2 / 100;
            float IncreaseResult2 = percentageIncreaseAfter2 * baseATK;
            weaponDamage[i] = (int)IncreaseResult2;
            weaponCost[i] = Mathf.RoundToInt(IncreaseResult2 * AtkToCostFactor);

            // - - - parachute - - -
            float percentageIncrease3 = ((10f + (i + 1)) / 10);
            float exponentialResult3 = Mathf.Pow(100f, percentageIncrease3);
            float percentageIncreaseAfter3 = exponentialResult3 / 100;
            float IncreaseResult3 = percentageIncreaseAfter3 * baseSPEED;
            parachuteSP[i] = (int)IncreaseResult3;
            parachuteCost[i] = Mathf.RoundToInt(IncreaseResult3* SpeedToCostFactor);

        

			// This check sits inside the tier loop. On a fresh install the first pass writes the
			// default states, the flag and the starting coins, and every later pass takes the load
			// branch.
			if(PlayerPrefs.GetString("gameInstalled") == "yes")
			{
				totalCoins = PlayerPrefs.GetInt("TotalCoins");
			}else{
				
				PlayerPrefs.SetString("gameInstalled", "yes");
				
				print("SAVING STATE");

				// Ten comma-separated entries per item type; fillingArrayFromPrefs parses the
				// first maxLevel of them.
				setPlayerPref("weaponState", "1,-1,-1,-1,-1,-1,-1,-1,-1,-1");
				setPlayerPref("parachuteState", "1,-1,-1,-1,-1,-1,-1,-1,-1,-1");
				setPlayerPref("suitState", "1,-1,-1,-1,-1,-1,-1,-1,-1,-1");	

				PlayerPrefs.SetInt("TotalCoins", totalCoins);
			}
        }


		// Runs after the loop so that, on first run, the default strings already exist to be
		// parsed.
		fillingArrayFromPrefs();
	}

	private void setPlayerPref (string key , string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	/// <summary>
	/// Splits each saved string on commas (","[0] is the char ',') and parses entry i into the
	/// matching state array; an entry that is not an integer makes int.Parse throw.
	/// </summary>
	void fillingArrayFromPrefs(){
		string text_SavedWeaponsState = PlayerPrefs.GetString("weaponState");
		string[] arr_SavedWeaponsState = text_SavedWeaponsState.Split(","[0]);

		string text_SavedParachuteState = PlayerPrefs.GetString("parachuteState");
		string[] arr_SavedParachuteState = text_SavedParachuteState.Split(","[0]);

		string text_SavedSuitState = PlayerPrefs.GetString("suitState");
		string[] arr_SavedSuitState = text_SavedSuitState.Split(","[0]);
		print("suitString "+ text_SavedSuitState);
		print("SAVING STATE   "+ arr_SavedSuitState[0]);

		// - - - filling the array - - - 
		for (int i = 0; i < maxLevel; i++)
		{    
			weaponsStates[i] = int.Parse(arr_SavedWeaponsState[i]);
            parachuteStates[i] = int.Parse(arr_SavedParachuteState[i]);
            suitStates[i] = int.Parse(arr_SavedSuitState[i]);
		}

	}

	/// <summary>
	/// Serialises the chosen state array as comma-separated integers, the format
	/// fillingArrayFromPrefs parses; suitStates {1,-1,2} becomes "1,-1,2". Keys other than suit,
	/// parachute and weapon write nothing.
	/// </summary>
	public void saveData(string key){

		string statesText=string.Empty;

		if (key == "suit")
		{
			for (int i = 0; i < instance.suitStates.Length; i++){
				statesText += instance.suitStates[i];
				if (i < instance.suitStates.Length -1){
					statesText += ",";
				}
			}
			setPlayerPref("suitState",statesText);
		}

		else if(key == "parachute")
		{
			for (int i = 0; i < instance.parachuteStates.Length; i++){
				statesText += instance.parachuteStates[i];
				if (i < instance.parachuteStates.Length -1){
					statesText += ",";
				}
			}
			setPlayerPref("parachuteState",statesText);
		}
		else if(key == "weapon")
		{
			for (int i = 0; i < instance.weaponsStates.Length; i++){
				statesText += instance.weaponsStates[i];
				if (i < instance.weaponsStates.Length -1){
					statesText += ",";
				}
			}
			setPlayerPref("weaponState",statesText);
		}
		
        

    }

    /// <summary>
    /// Volumes are saved at once; the getters return 0 until a value has been stored.
    /// </summary>
    public void setVolumeMusic(float vol)
	{
        PlayerPrefs.SetFloat("Music" , vol);
        PlayerPrefs.Save();
	}

    public void setVolumeSound(float vol)
    {
        PlayerPrefs.SetFloat("Sound", vol);
        PlayerPrefs.Save();
    }

    public float getVolumeMusic()
    {
        return PlayerPrefs.GetFloat("Music");
    }
    public float getVolumeSound()
    {
        return PlayerPrefs.GetFloat("Sound");
    }

}
