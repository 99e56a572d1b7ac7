/*
 * Runs the main menu and its shop. On Start it copies the coin total, coin-pack prices and
 * amounts, and each item's stats, names and costs from DataManager.instance into the UI, then
 * picks every item button's sprite from that item's state. Item buttons pass a 1-based item
 * number. An unowned item opens a confirm panel, and that panel's buy method reads the number
 * stored earlier in currentSelectedItem; an owned item is equipped at once. Purchases, equips,
 * coins and the day/night choice go back to DataManager and PlayerPrefs, and the play buttons show
 * a loading panel before loading the main scene a second later.
 */
using UnityEngine;
using AppAdvisory.social;
using UnityEngine.UI;

public class menuScript : MonoBehaviour
{
    public AudioClip impact;
    AudioSource audio;
    public Text totalCoinOnMenu;
    public GameObject pnl_setting,pnl_shop,loadingPnl;
    public Button btn_parachute,btn_suit,btn_weapon;
    /// <summary>
    /// Set in Awake, so other scripts can reach the menu through menuScript.instance.
    /// </summary>
    public static menuScript instance;
    public GameObject pnl_parachute,pnl_suit,pnl_weapon,pnl_buySuit,pnl_buyPerachute,pnl_buyWeapon,pnl_notEnoughCoins,pnl_buyCoins;


    /// <summary>
    /// The item button arrays are indexed by item number minus one, so item 1 is element 0.
    /// </summary>
    public GameObject[] suitItemButtons = new GameObject[10];
    public GameObject[] weaponItemButtons = new GameObject[10];
    public GameObject[] parachuteItemButtons = new GameObject[10];

    /// <summary>
    /// Only its Length is read here, as the loop bound when the equip handlers clear the previous
    /// equip, so it must not exceed the length of the state arrays.
    /// </summary>
    public int[] status = new int[10];
    public Text[] txt_hp;
    public Text[] txt_damage;
    public Text[] txt_sp;
    public Text[] txt_suitName;
    public Text[] txt_perachuteName;
    public Text[] txt_weaponName;
    public Text[] txt_suitCost;
    public Text[] txt_perachuteCost;
    public Text[] txt_weaponCost;
    public Text amountSack,amountBag,amountChest,costSack,costBag,costChest;

    public Button Day,night;


    /// <summary>
    /// Stored by the item click handlers and read later by buySuit, buyParachute and buyWeapon, so
    /// a buy only charges for the right item if the matching item click came first.
    /// </summary>
    public int currentSelectedItem;
    /// <summary>
    /// Each sprite stands for an item state: buySprite for -1 (not owned), equipSprite for 0
    /// (owned) and equipedSprite for 1 (equipped).
    /// </summary>
    public Sprite buySprite, equipSprite, equipedSprite;
    /// <summary>
    /// Set only by continueBtnClicked; nothing in this class reads it.
    /// </summary>
    public bool throughContinue;


    // Use this for initialization
    void Awake()
    {
        // Assigning in Awake makes the instance available before any Start runs, including Starts
        // on other objects.
        instance = this;
    }
    void Start ()
    {
        totalCoinOnMenu.text = DataManager.instance.totalCoins.ToString();
        // Enlarges the suit tab to the 0.3 "selected" size used by onSuitbtn, so the shop opens
        // with suits shown as the active tab.
        btn_suit.transform.localScale = new Vector3(0.3f,0.3f);

        Fade.instance.fadeOutFunction();
        audio = GetComponent<AudioSource>();

        costSack.text = DataManager.instance.costOfSack.ToString();
        costBag.text = DataManager.instance.costOfBag.ToString();
        costChest.text = DataManager.instance.costOfChest.ToString();

        amountSack.text = DataManager.instance.amountOfSack.ToString();
        amountBag.text = DataManager.instance.amountOfBag.ToString();
        amountChest.text = DataManager.instance.amountOfChest.ToString();
        // Loops to maxLevel, so every text and button array here must have at least maxLevel
        // elements or the lookups throw.
        for (int i = 0; i < DataManager.instance.maxLevel; i++)
        {
            txt_hp[i].text = DataManager.instance.suitHP[i].ToString();
            txt_damage[i].text = DataManager.instance.weaponDamage[i].ToString();
            txt_sp[i].text = DataManager.instance.parachuteSP[i].ToString();

            txt_suitName[i].text=DataManager.instance.suitName[i];
            txt_perachuteName[i].text=DataManager.instance.parachuteName[i];
            txt_weaponName[i].text=DataManager.instance.weaponName[i];

            txt_suitCost[i].text = DataManager.instance.suitCost[i].ToString();
            txt_perachuteCost[i].text = DataManager.instance.parachuteCost[i].ToString();
            txt_weaponCost[i].text = DataManager.instance.weaponCost[i].ToString();
            

            // All cost labels are hidden first and turned back on only for items in state -1, so
            // only unbought items show a price.
            txt_suitCost[i].gameObject.SetActive(false);
            txt_weaponCost[i].gameObject.SetActive(false);
            txt_perachuteCost[i].gameObject.SetActive(false);

            // Any state other than 0, 1 or -1 leaves the button's sprite as it is in the scene.
            if (DataManager.instance.suitStates[i] == 0)
            {
                suitItemButtons[i].gameObject.GetComponent<Button>().image.sprite = equipSprite;
            }
            else if (DataManager.instance.suitStates[i] == 1)
            {
                suitItemButtons[i].gameObject.GetComponent<Button>().image.sprite = equipedSprite;
            }
            else if (DataManager.instance.suitStates[i] == -1)
            {
                suitItemButtons[i].gameObject.GetComponent<Button>().image.sprite = buySprite;
                txt_suitCost[i].gameObject.SetActive(true);
            }

            if (DataManager.instance.weaponsStates[i] == 0)
            {
                weaponItemButtons[i].gameObject.GetComponent<Button>().image.sprite = equipSprite;
            }
            else if (DataManager.instance.weaponsStates[i] == 1)
            {
                weaponItemButtons[i].gameObject.GetComponent<Button>().image.sprite = equipedSprite;
            }
            else if (DataManager.instance.weaponsStates[i] == -1)
            {
                weaponItemButtons[i].gameObject.GetComponent<Button>().image.sprite = buySprite;
                txt_weaponCost[i].gameObject.SetActive(true);
            }

            if (DataManager.instance.parachuteStates[i] == 0)
            {
                parachuteItemButtons[i].gameObject.GetComponent<Button>().image.sprite = equipSprite;
            }
            else if (DataManager.instance.parachuteStates[i] == 1)
            {
                parachuteItemButtons[i].gameObject.GetComponent<Button>().image.sprite = equipedSprite;
            }
            else if (DataManager.instance.parachuteStates[i] == -1)
            {
                parachuteItemButtons[i].gameObject.GetComponent<Button>().image.sprite = buySprite;
                txt_perachuteCost[i].gameObject.SetActive(true);
            }

        }

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void newGameBtnClicked()
    {
        // The loading panel appears at once, but the scene load waits one second through Invoke.
        loadingPnl.SetActive(true);


        // Invoke finds the method by its name string, so renaming mainScene would stop the load
        // without a compile error.
        Invoke("mainScene",1);
    }

    public void continueBtnClicked()
    {
        loadingPnl.SetActive(true);

        Invoke("mainScene", 1);
        // The flag is set after the Invoke call but a second before mainScene runs, so it is
        // already true when the load starts.
        throughContinue = true;
    }

    public void leaderBoardBtnClicked()
    {
        LeaderboardManager.ShowLeaderboardUI();
    }

    void mainScene()
    {
        // New game and continue both load the same scene; they differ only in the throughContinue
        // flag.
        AsyncLoad.instance.LoadScene("Level2_main");
    }

    public void onSettingsBtnClicked()
    {
        pnl_setting.SetActive(true);
        // Environment 1 means day and any other value means night; the current choice is shown
        // enlarged to 1.2, matching backgroundDay and backgroundNight.
        if (DataManager.instance.environment == 1)
        {
            Day.transform.localScale = new Vector3(1.2f, 1.2f);
        }
        else
        {
            night.transform.localScale = new Vector3(1.2f, 1.2f);
        }
    }

    public void onShopBtnClicked()
    {
        pnl_shop.SetActive(true);

        // Opening the shop and switching its tabs all make this same Pager call.
        Pager.instance.setFalseLeftBtn();
    }

    public void closeSettings()
    {
        pnl_setting.SetActive(false);
    }

    public void closeShop()
    {
        pnl_shop.SetActive(false);

        // Purchases lower totalCoins while the shop is open, so the menu's coin label is refreshed
        // on close.
        totalCoinOnMenu.text = DataManager.instance.totalCoins.ToString();
    }

    /// <summary>
    /// Each tab handler shows one panel, hides the other two and scales its own tab to 0.3 while
    /// the others shrink to 0.23.
    /// </summary>
    public void onPerachutebtn()
    {
        pnl_parachute.SetActive(true);
        pnl_suit.SetActive(false);
        pnl_weapon.SetActive(false);

        btn_parachute.transform.localScale = new Vector3(0.3f,0.3f);
        btn_suit.transform.localScale = new Vector3(0.23f,0.23f);
        btn_weapon.transform.localScale = new Vector3(0.23f,0.23f);

        Pager.instance.setFalseLeftBtn();
    }
    public void onSuitbtn()
    {
        pnl_suit.SetActive(true);
        pnl_parachute.SetActive(false);
        pnl_weapon.SetActive(false);

        btn_parachute.transform.localScale = new Vector3(0.23f, 0.23f);
        btn_suit.transform.localScale = new Vector3(0.3f, 0.3f);
        btn_weapon.transform.localScale = new Vector3(0.23f, 0.23f);
        Pager.instance.setFalseLeftBtn();

    }
    public void onWeaponbtn()
    {
        pnl_weapon.SetActive(true);
        pnl_parachute.SetActive(false);
        pnl_suit.SetActive(false);

        btn_parachute.transform.localScale = new Vector3(0.23f, 0.23f);
        btn_suit.transform.localScale = new Vector3(0.23f, 0.23f);
        btn_weapon.transform.localScale = new Vector3(0.3f, 0.3f);

        Pager.instance.setFalseLeftBtn();
    }



    #region Suit_button
    /// <summary>
    /// itemNumber is 1-based. State -1 only opens a confirm or "not enough coins" panel and spends
    /// nothing. State 0 equips the item, and state 1 changes nothing apart from the final save.
    /// </summary>
    public void SuitItemBtnClicked(int itemNumber)
    {
        currentSelectedItem = itemNumber;
        if (DataManager.instance.suitStates[itemNumber - 1] == -1)
        {
            print("buy suit");
            // This check only decides which panel opens; buySuit checks the coins again before
            // charging.
            if (DataManager.instance.totalCoins>=DataManager.instance.suitCost[currentSelectedItem-1])
            {
                pnl_buySuit.SetActive(true);
            }
            else
            {
                pnl_notEnoughCoins.SetActive(true);
            }
        }
        else if (DataManager.instance.suitStates[itemNumber - 1] == 0)
        {
            // Every previously equipped suit is turned back to owned first, so at most one suit is
            // in state 1 afterwards.
            for (int i = 0; i < status.Length; i++)
            {
                if (DataManager.instance.suitStates[i] == 1)
                {
                    DataManager.instance.suitStates[i] = 0;
                    suitItemButtons[i].GetComponent<Image>().sprite = equipSprite;
                }
            }

            // Example: itemNumber 3 updates element 2 of the button and state arrays.
            suitItemButtons[currentSelectedItem - 1].GetComponent<Image>().sprite = equipedSprite;
            DataManager.instance.suitStates[itemNumber - 1] = 1;
            print("equip suit");
            DataManager.instance.currentSelectedSuit = itemNumber;
            // The chosen suit number is also saved under the "currentSuit" key and written with
            // PlayerPrefs.Save.
            PlayerPrefs.SetInt("currentSuit", itemNumber);
            PlayerPrefs.Save();
        }
        // Runs on every path, including the purchase prompt and clicks on an already equipped
        // suit.
        DataManager.instance.saveData("suit");
    }
    #endregion
    #region Parachute_button
    /// <summary>
    /// Follows the same state rules as SuitItemBtnClicked and stores the chosen parachute under
    /// "currentParachute".
    /// </summary>
    public void ParachuteItemBtnClicked(int itemNumber)
    {
        currentSelectedItem = itemNumber;
        if (DataManager.instance.parachuteStates[itemNumber - 1] == -1)
        {
            print("buy suit");
            if (DataManager.instance.totalCoins>=DataManager.instance.parachuteCost[currentSelectedItem-1])
            {
                pnl_buyPerachute.SetActive(true);
            }
            else
            {
                pnl_notEnoughCoins.SetActive(true);
            }
        }
        else if (DataManager.instance.parachuteStates[itemNumber - 1] == 0)
        {
            for (int i = 0; i < status.Length; i++)
            {
                if (DataManager.instance.parachuteStates[i] == 1)
                {
                    DataManager.instance.parachuteStates[i] = 0;
                    parachuteItemButtons[i].GetComponent<Image>().sprite = equipSprite;
                }
            }

            parachuteItemButtons[currentSelectedItem - 1].GetComponent<Image>().sprite = equipedSprite;
            DataManager.instance.parachuteStates[itemNumber - 1] = 1;
            DataManager.instance.currentSelectedParachute = itemNumber;
            PlayerPrefs.SetInt("currentParachute", itemNumber);
            PlayerPrefs.Save();
            print("equip suit");
        }
        DataManager.instance.saveData("parachute");
    }
    #endregion

    #region Weapon_button
    /// <summary>
    /// Follows the same state rules as the suit handler, but the equip branch only updates the
    /// state array and sprites: no current-weapon field or PlayerPrefs key is set here.
    /// </summary>
    public void WeaponItemBtnClicked(int itemNumber)
    {
        currentSelectedItem = itemNumber;
        if (DataManager.instance.weaponsStates[itemNumber - 1] == -1)
        {
            print("buy suit");
            if (DataManager.instance.totalCoins>=DataManager.instance.weaponCost[currentSelectedItem-1])
            {
                pnl_buyWeapon.SetActive(true);
            }
            else
            {
                pnl_notEnoughCoins.SetActive(true);
            }
        }
        else if (DataManager.instance.weaponsStates[itemNumber - 1] == 0)
        {
            for (int i = 0; i < status.Length; i++)
            {
                if (DataManager.instance.weaponsStates[i] == 1)
                {
                    DataManager.instance.weaponsStates[i] = 0;
                    weaponItemButtons[i].GetComponent<Image>().sprite = equipSprite;
                }
            }

            weaponItemButtons[currentSelectedItem - 1].GetComponent<Image>().sprite = equipedSprite;
            DataManager.instance.weaponsStates[itemNumber - 1] = 1;
            print("equip suit");
        }
        DataManager.instance.saveData("weapon");
    }
    #endregion






    #region Buy_suits
    /// <summary>
    /// Called from the suit confirm panel and uses currentSelectedItem from the last suit click. On
    /// success the item moves from -1 to 0 (owned but not equipped), its price label is hidden, and
    /// the panel closes.
    /// </summary>
    public void buySuit()
    {
        if (DataManager.instance.totalCoins >= DataManager.instance.suitCost[currentSelectedItem - 1])
        {
            // Example: 500 coins and a suit cost of 300 leave 200, which is written under
            // "TotalCoins".
            DataManager.instance.totalCoins -= DataManager.instance.suitCost[currentSelectedItem - 1];
            PlayerPrefs.SetInt("TotalCoins", DataManager.instance.totalCoins);
            DataManager.instance.suitStates[currentSelectedItem - 1] = 0;
            suitItemButtons[currentSelectedItem - 1].GetComponent<Image>().sprite = equipSprite;
            txt_suitCost[currentSelectedItem - 1].gameObject.SetActive(false);
            pnl_buySuit.SetActive(false);
            DataManager.instance.saveData("suit");
        }
        else
        {
            // Without enough coins nothing changes and the confirm panel stays open.
            print("working");
        }
    }

    /// <summary>
    /// Same flow as buySuit, using the parachute costs, states, buttons and confirm panel.
    /// </summary>
    public void buyParachute()
    {
        if (DataManager.instance.totalCoins >= DataManager.instance.parachuteCost[currentSelectedItem - 1])
        {
            DataManager.instance.totalCoins -= DataManager.instance.parachuteCost[currentSelectedItem - 1];
            PlayerPrefs.SetInt("TotalCoins", DataManager.instance.totalCoins);
            DataManager.instance.parachuteStates[currentSelectedItem - 1] = 0;
            parachuteItemButtons[currentSelectedItem - 1].GetComponent<Image>().sprite = equipSprite;
            txt_perachuteCost[currentSelectedItem - 1].gameObject.SetActive(false);
            pnl_buyPerachute.SetActive(false);

            DataManager.instance.saveData("parachute");
        }
        else
        {
            print("working");
        }
    }

    /// <summary>
    /// Same flow as buySuit, using the weapon costs, states, buttons and confirm panel.
    /// </summary>
    public void buyWeapon()
    {
        if (DataManager.instance.totalCoins >= DataManager.instance.weaponCost[currentSelectedItem - 1])
        {
            DataManager.instance.totalCoins -= DataManager.instance.weaponCost[currentSelectedItem - 1];
            PlayerPrefs.SetInt("TotalCoins", DataManager.instance.totalCoins);
            DataManager.instance.weaponsStates[currentSelectedItem - 1] = 0;
            weaponItemButtons[currentSelectedItem - 1].GetComponent<Image>().sprite = equipSprite;
            txt_weaponCost[currentSelectedItem - 1].gameObject.SetActive(false);
            pnl_buyWeapon.SetActive(false);

            DataManager.instance.saveData("weapon");
        }
        else
        {
            print("working");
        }
    }
    /// <summary>
    /// Closes all three confirm panels, so one cancel handler works for every category.
    /// </summary>
    public void closePnlBuy()
    {
        pnl_buySuit.SetActive(false);
        pnl_buyPerachute.SetActive(false);
        pnl_buyWeapon.SetActive(false);
    }
    #endregion


    /// <summary>
    /// Choosing yes on the "not enough coins" prompt swaps it for the coin-pack panel.
    /// </summary>
    public void onYesNotEnoughCoins()
    {
        pnl_notEnoughCoins.SetActive(false);
        pnl_buyCoins.SetActive(true);
    }
    public void onNoNotEnoughCoins()
    {
        pnl_notEnoughCoins.SetActive(false);
    }
    public void onCloseBuyCoins()
    {
        pnl_buyCoins.SetActive(false);
    }
    /// <summary>
    /// Saves environment 1 to DataManager and "currentEnvironment", then enlarges the day button to
    /// mark it selected.
    /// </summary>
    public void backgroundDay()
    {
        DataManager.instance.environment = 1;
        PlayerPrefs.SetInt("currentEnvironment", 1);
        PlayerPrefs.Save();
        Day.transform.localScale = new Vector3(1.2f, 1.2f);
        night.transform.localScale = new Vector3(1.0f, 1.0f);
    }
    /// <summary>
    /// Mirror of backgroundDay, storing 2 for night.
    /// </summary>
    public void backgroundNight()
    {
        DataManager.instance.environment = 2;
        PlayerPrefs.SetInt("currentEnvironment", 2);
        PlayerPrefs.Save();
        Day.transform.localScale = new Vector3(1.0f, 1.0f);
        night.transform.localScale = new Vector3(1.2f, 1.2f);
    }
}
