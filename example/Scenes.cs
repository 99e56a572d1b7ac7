// The game's scenes, built in code as the Unity scenes would hold them, with blank placeholders
// for the art. Level1_menu and Level2_main are the names the scripts load.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["Level1_menu"] = Menu;
		Engine.scenes["Level2_main"] = Game;
		Engine.scenes["iTween_samples"] = Samples;
	}

	static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, Transform parent) => Make(name, parent).AddComponent<Text>();

	static Button MakeButton(string name, Transform parent, bool active = true)
	{
		GameObject go = Make(name, parent, active);
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	static string[] Names(string kind) => Enumerable.Range(1, 10).Select(i => kind + " " + i).ToArray();

	static void Menu()
	{
		DataManager data = Make("DataManager").AddComponent<DataManager>();
		data.maxLevel = 10;
		data.suitHP = new int[10]; data.suitCost = new int[10]; data.suitStates = new int[10];
		data.weaponDamage = new int[10]; data.weaponCost = new int[10]; data.weaponsStates = new int[10];
		data.parachuteSP = new int[10]; data.parachuteCost = new int[10]; data.parachuteStates = new int[10];
		data.suitName = Names("Suit"); data.weaponName = Names("Weapon"); data.parachuteName = Names("Parachute");
		data.baseHP = 50; data.hpToCostFactor = 0.05f;
		data.baseATK = 2; data.AtkToCostFactor = 1;
		data.baseSPEED = 2; data.SpeedToCostFactor = 1;
		data.level2Up_coinsNeeded = 5; data.level3Up_coinsNeeded = 10;
		data.level4Up_coinsNeeded = 15; data.level5Up_coinsNeeded = 20;
		data.spawningEnemies = 3; data.spawningObstacles = 4; data.spawningCoins = 1.5f;
		data.costOfSack = 0.99f; data.costOfBag = 1.99f; data.costOfChest = 4.99f;
		data.amountOfSack = 100; data.amountOfBag = 500; data.amountOfChest = 1500;

		GameObject canvas = Make("FadeCanvas");
		GameObject fade = Make("Fade", canvas.transform);
		fade.AddComponent<Image>().enabled = false;
		fade.AddComponent<Fade>().parent = canvas;

		GameObject menu = Make("Menu");
		menu.AddComponent<AudioSource>();
		menuScript m = menu.AddComponent<menuScript>();
		panalHandrelMain panels = menu.AddComponent<panalHandrelMain>();
		panels.pnl_loading = m.loadingPnl = Make("LoadingPanel", menu.transform);
		panels.pnl_main = Make("MainPanel", menu.transform, false);
		m.totalCoinOnMenu = Label("TotalCoins", panels.pnl_main.transform);
		Make("MenuBG").AddComponent<MeshRenderer>().gameObject.AddComponent<menuBGMove>();

		m.pnl_setting = Make("Settings", menu.transform, false);
		m.Day = MakeButton("Day", m.pnl_setting.transform);
		m.night = MakeButton("Night", m.pnl_setting.transform);

		m.pnl_shop = Make("Shop", menu.transform, false);
		Transform shop = m.pnl_shop.transform;
		m.btn_suit = MakeButton("SuitTab", shop);
		m.btn_parachute = MakeButton("ParachuteTab", shop);
		m.btn_weapon = MakeButton("WeaponTab", shop);
		m.buySprite = new Sprite { name = "buy" };
		m.equipSprite = new Sprite { name = "equip" };
		m.equipedSprite = new Sprite { name = "equipped" };
		m.pnl_suit = Tab("Suit", shop, true, m.suitItemButtons, m.txt_hp = new Text[10], m.txt_suitName = new Text[10], m.txt_suitCost = new Text[10]);
		m.pnl_parachute = Tab("Parachute", shop, false, m.parachuteItemButtons, m.txt_sp = new Text[10], m.txt_perachuteName = new Text[10], m.txt_perachuteCost = new Text[10]);
		m.pnl_weapon = Tab("Weapon", shop, false, m.weaponItemButtons, m.txt_damage = new Text[10], m.txt_weaponName = new Text[10], m.txt_weaponCost = new Text[10]);
		m.pnl_buySuit = Make("BuySuitPanel", shop, false);
		m.pnl_buyPerachute = Make("BuyParachutePanel", shop, false);
		m.pnl_buyWeapon = Make("BuyWeaponPanel", shop, false);
		m.pnl_notEnoughCoins = Make("NotEnoughCoinsPanel", shop, false);
		m.pnl_buyCoins = Make("BuyCoinsPanel", shop, false);
		Transform coins = m.pnl_buyCoins.transform;
		m.costSack = Label("SackCost", coins); m.amountSack = Label("SackAmount", coins);
		m.costBag = Label("BagCost", coins); m.amountBag = Label("BagAmount", coins);
		m.costChest = Label("ChestCost", coins); m.amountChest = Label("ChestAmount", coins);

		Make("AsyncLoad").AddComponent<AsyncLoad>();
	}

	// One tab of the shop: a pager whose 10 pages are the item buttons, each with its stat, name and
	// cost, and the pager's arrows.
	static GameObject Tab(string kind, Transform shop, bool active, GameObject[] items, Text[] stat, Text[] names, Text[] costs)
	{
		GameObject tab = Make(kind + "s", shop, active);
		Pager pager = Make(kind + "Pager", tab.transform).AddComponent<Pager>();
		pager.leftBtn = MakeButton(kind + "Left", tab.transform, false).gameObject;
		pager.rightBtn = MakeButton(kind + "Right", tab.transform).gameObject;
		for (int i = 0; i < 10; i++)
		{
			items[i] = MakeButton(kind + (i + 1), pager.transform, i == 0).gameObject;
			stat[i] = Label("Stat", items[i].transform);
			names[i] = Label("Name", items[i].transform);
			costs[i] = Label("Cost", items[i].transform);
		}
		return tab;
	}

	static GameObject Spawnable(string name, string tag, Transform holder)
	{
		GameObject go = Make(name, holder);
		go.tag = tag;
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		moveUpItween mover = go.AddComponent<moveUpItween>();
		if (tag == "collective") Make("PickUpEffect", go.transform, false);
		mover.obsEnmHitEffect = Make("HitEffect", go.transform, false);
		mover.dieAnim = new[] { Make("DieAnim", go.transform, false) };
		return go;
	}

	static GameObject[] Poses(string name, Transform parent) => Enumerable.Range(1, 10).Select(i =>
	{
		GameObject pose = Make(name + i, parent, false);
		pose.AddComponent<SpriteRenderer>();
		pose.AddComponent<Animator>();
		return pose;
	}).ToArray();

	static void Game()
	{
		gameManager manager = Make("GameManager").AddComponent<gameManager>();
		manager.levelUpAudioObj = Make("LevelUpSound", manager.transform, false);
		Transform prefabs = Make("Prefabs", null, false).transform;
		manager.enemies = new[] { "bird", "bat", "dragon", "plane", "ufo" }.Select(n => Spawnable(n, "harmful", prefabs)).ToArray();
		manager.obstacles = new[] { "cloud", "rock", "mine", "spikes" }.Select(n => Spawnable(n, "harmful", prefabs)).ToArray();
		manager.addOns = new[] { Spawnable("Coin", "collective", prefabs), Spawnable("shield", "shield", prefabs) };
		GameObject fire = Make("fireball", manager.enemies[2].transform, true, 0, 1.2f);
		fire.tag = "fireball";
		fire.AddComponent<fireBallDragon>();
		fire.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);

		mainUIScript ui = Make("GameUI").AddComponent<mainUIScript>();
		ui.plane = Make("Plane", null, true, 7, 4);
		ui.plane.AddComponent<SpriteRenderer>();
		ui.fallingAnim = Make("FallingAnim", null, false, 0, 3);
		ui.fallingAnim.AddComponent<SpriteRenderer>();

		GameObject player = ui.player = Make("Player", null, true, 0, 2);
		player.tag = "Player";
		player.AddComponent<BoxCollider2D>();
		playerPositionaColl p = player.AddComponent<playerPositionaColl>();
		Transform pt = player.transform;
		p.mainScript = ui;
		p.jumpAnim = Make("JumpAnim", pt);
		p.idleAnimation = Make("Idle", pt, false);
		p.parachute = Make("Parachute", pt, false);
		p.guns = Make("Guns", pt, false);
		p.shootAnimation = Make("ShootAnim", pt, false);
		p.anim_hit = Make("HitAnim", pt, false);
		p.puff_anim = Make("Puff", pt, false);
		p.ShieldEffect1 = Make("ShieldEffect1", pt, false);
		p.ShieldEffect2 = Make("ShieldEffect2", pt, false);
		p.gameOverSound = Make("GameOverSound", pt);
		p.shootSound = Poses("ShotSound", pt);
		manager.suits = Poses("Suit", p.jumpAnim.transform);
		manager.parachutes = Poses("Pack", p.jumpAnim.transform);
		manager.leftSwipe = Poses("LeftSwipe", p.jumpAnim.transform);
		manager.rightSwipe = Poses("RightSwipe", p.jumpAnim.transform);
		manager.openSoldier = Poses("OpenSuit", p.idleAnimation.transform);
		manager.openPera = Poses("Canopy", p.parachute.transform);
		p.bulletPrefab = Enumerable.Range(1, 10).Select(i =>
		{
			GameObject bullet = Make("Bullet" + i, prefabs);
			bullet.tag = "bullet";
			bullet.AddComponent<SpriteRenderer>();
			bullet.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.4f);
			bullet.AddComponent<Bullet>();
			return bullet;
		}).ToArray();

		Transform hud = ui.transform;
		ui.pnl_pause = Make("PausePanel", hud, false);
		ui.btn_parachute = Make("ParachuteButton", hud, false);
		p.btn_shoot = Make("ShootButton", hud);
		ui.timerObj = p.timerManagementObj = Make("Timer", hud, false);
		ui.timerObj.AddComponent<timeManagement>().txt_time = Label("Time", ui.timerObj.transform);
		ui.txt_coins = Label("Coins", hud);
		ui.soundBtnOn = Make("SoundOn", hud);
		ui.soundBtnoff = Make("SoundOff", hud, false);
		ui.soundBtn = Make("ClickSound", hud).AddComponent<AudioSource>();
		ui.playerHealthSlider = Make("Health", hud).AddComponent<Slider>();
		ui.gameOverPanel = Make("GameOverPanel", hud, false);
		ui.coinsGameOver = Label("RunCoins", ui.gameOverPanel.transform);
		ui.scoreGameOver = Label("Score", ui.gameOverPanel.transform);
		ui.textToShare = "I jumped, dodged and shot my way down the sky. Can you beat my time?";

		Make("SwipeDetection").AddComponent<swipeDetection>();
		scrollBG background = Make("Background").AddComponent<scrollBG>();
		background.day = Make("DayBackdrop", background.transform, false);
		background.day.AddComponent<MeshRenderer>();
		background.night = Make("NightBackdrop", background.transform, false);
		background.night.AddComponent<MeshRenderer>();
		AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
		audio.coinSound = Make("CoinSound", audio.transform).AddComponent<AudioSource>();
		audio.shieldSound = Make("ShieldSound", audio.transform).AddComponent<AudioSource>();
		Make("AsyncLoad").AddComponent<AsyncLoad>();
		Make("Ads").AddComponent<adsController>();
	}

	static void Samples()
	{
		Make("MoveSample").AddComponent<MoveSample>();
		Make("RotateSample", null, true, 3).AddComponent<RotateSample>();
		Make("SampleInfo").AddComponent<SampleInfo>();
		GameObject events = Make("EventSample", null, true, -3);
		events.AddComponent<iTweenEventSample>();
		iTween.MoveBy(events, iTween.Hash("y", 1, "onstart", "OnStartEvent", "oncomplete", "OnCompleteEvent"));
	}
}
