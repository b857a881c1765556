/*
 * Builds each scene's object tree in code and wires the game's components together through their
 * public fields, as an inspector would. Menu builds scene 0, Loading scene 5, and Stage each play
 * scene. Heroes, bullets, enemies and food are made through Engine.Prefab, which keeps them out of
 * the scene until the game clones them; panels shown later start inactive. Each clickable object
 * goes through Button into Host's table. The helpers at the end set position, tag, activity and
 * colliders for all three builders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The game's build scenes, made in code: each object, tag, component and inspector value is what the
// scripts look up or read. Art is blank: sprites and clips are empty named objects.
public static class Scenes {
	// Scene 0, the menu.
	public static void Menu() {
		GameModeControl gmc = Obj("GameModeControl", 0, 0).AddComponent<GameModeControl>();
		GameObject uiObject = Obj("UI", 0, 0);
		UIControl ui = uiObject.AddComponent<UIControl>();
		uiObject.AddComponent<AudioSource>();
		// Fight passes 3 to SetMode and ShowStages but 2 to Setnum, as Double does; only Single
		// passes 1.
		Button("SingleButton", null, () => { gmc.SetMode(1); ui.ShowStages(1); ui.Setnum(1); });
		Button("DoubleButton", null, () => { gmc.SetMode(2); ui.ShowStages(2); ui.Setnum(2); });
		Button("FightButton", null, () => { gmc.SetMode(3); ui.ShowStages(3); ui.Setnum(2); });
		Button("HelpButton", null, ui.HelpButtonClick);
		// The stage and select panels start inactive, so scripts under them are not awoken and
		// Host will not click their buttons until the panel is switched on.
		ui.StagePanel = Obj("StagePanel", 0, 0, null, false);
		ui.modlename = Label("ModeName", "", ui.StagePanel);
		for (int i = 1; i <= 4; i++) {
			// Each pass gets its own copy, so Stage3Button calls Setn(3) rather than the loop's
			// end value, 5.
			int stage = i;
			Button("Stage" + stage + "Button", ui.StagePanel, () => ui.Setn(stage));
		}
		Button("CloseButton", ui.StagePanel, ui.CloseStages);
		ui.SelectPanel = Obj("SelectPanel", 0, 0, null, false);
		Transform[] heroes = new Transform[5];
		// Hero01 to Hero05 sit at x -4, -2, 0, 2 and 4 (i * 2 - 4).
		for (int i = 0; i < 5; i++) heroes[i] = Obj("Hero0" + (i + 1), i * 2 - 4, 0, ui.SelectPanel).transform;
		// Both pickers get the same five hero transforms; only P2Select is kept on UIControl.
		Picker("P1Select", 1, heroes, ui.SelectPanel);
		ui.P2Select = Picker("P2Select", 2, heroes, ui.SelectPanel);
		Button("StartButton", ui.SelectPanel, () => { gmc.EnterGame(); ui.LoadStage(); });
		Button("BackButton", ui.SelectPanel, ui.BacktoSelect);
		ui.introducePanel = Obj("IntroducePanel", 0, 0, null, false);
	}

	// Scene 5, the loading screen.
	public static void Loading() {
		GameObject loading = Obj("Loading", 0, 0);
		LoadingScene scene = loading.AddComponent<LoadingScene>();
		loading.AddComponent<Image>().fillAmount = 0;
		scene.tt = Label("Progress", "0%", null);
		scene.bg = new List<GameObject>();
		for (int i = 1; i <= 3; i++) scene.bg.Add(Obj("Bg" + i, 0, 0, null, false));
	}

	// Scenes 1 to 4: ground from x -16 to 16 (top at y 0) with a drop at each end, the shop stall at
	// the left, the Aword block above the ground, enemies coming in at the right.
	public static void Stage(int stage) {
		// Ground has a collider but no Rigidbody2D, so the engine treats it as fixed and pushes
		// bodies out of it. 32 wide and 1 high, centred at y -0.5, puts its top at 0 and its edges
		// at x -16 and 16.
		Box(Obj("Ground", 0, -0.5f, null, true, "Ground"), 32, 1);
		Box(Obj("Aword", -6, 3.5f, null, true, "Aword"), 1, 0.5f);
		// Starts inactive and tagged Box. At y 0.4 with height 0.8, its bottom rests on the ground
		// top at 0.
		GameObject awordBox = Obj("AwordBox", -3.5f, 0.4f, null, false, "Box");
		Box(awordBox, 0.8f, 0.8f);
		GameObject shop = Obj("Shop", -12.5f, 0.8f);
		GameObject shopBg = Obj("ShopBg", -12.5f, 2);

		Image[] xueTiao = new Image[2], nengLiangTiao = new Image[2];
		Text[] gold = new Text[2];
		// Player 2's health bar and heads are children of Player2Hp, so hiding that one object
		// hides them all; player 1's bar has no parent.
		GameObject player2Hp = Obj("Player2Hp", 0, 5);
		GameObject[] pow = { Obj("Player1Pow", -8, 5, null, false), Obj("Player2Pow", 8, 5, null, false) };
		for (int i = 0; i < 2; i++) {
			xueTiao[i] = Picture("XueTiao" + (i + 1), 1, i == 0 ? null : player2Hp);
			nengLiangTiao[i] = Picture("NengLiangTiao" + (i + 1), 0, pow[i]);
			gold[i] = Label("Gold" + (i + 1), "0", null);
		}
		GameObject timePanel = Obj("TimePanel", 0, 6);
		Text time = Label("Time", "", timePanel);

		// Two finish panels, each with its own FinishControl. The b panel's buttons carry a b
		// suffix because Host.Click clicks only one active button per name.
		GameObject finish = Obj("FinishPanel", 0, 0, null, false);
		FinishControl finishControl = finish.AddComponent<FinishControl>();
		Text winerText = Label("WinerText", "", finish);
		Button("BackButton", finish, finishControl.BackButtonClick);
		Button("AgainButton", finish, finishControl.AgainButtonClick);
		GameObject finishb = Obj("FinishPanelb", 0, 0, null, false);
		FinishControl finishControlb = finishb.AddComponent<FinishControl>();
		Text finishText = Label("FinishText", "", finishb);
		Button("BackButtonb", finishb, finishControlb.BackButtonClick);
		Button("AgainButtonb", finishb, finishControlb.AgainButtonClick);

		GameObject shopPanel = Obj("ShopPanel", 0, 0, null, false);
		BuythingsControl buy = Obj("ShopManager", 0, 0).AddComponent<BuythingsControl>();
		buy.Level1Image = Picture("Level1Image", 1, shopPanel);
		buy.Level2Image = Picture("Level2Image", 1, shopPanel);
		buy.Level3Image = Picture("Level3Image", 1, shopPanel);
		buy.Level4Image = Picture("Level4Image", 1, shopPanel);
		buy.HertImage = Picture("HertImage", 1, shopPanel);
		buy.afford = new Sprite { name = "afford" };
		buy.nafford = new Sprite { name = "nafford" };
		buy.notenough = Label("NotEnough", "Not enough gold", null);
		buy.notenough.gameObject.SetActive(false);
		// BuyLevel n sets commodity n and spends prices[n - 1]: BuyLevel3 spends 300. BuyHert,
		// commodity 5, spends 100.
		int[] prices = { 100, 200, 300, 500 };
		for (int i = 1; i <= 4; i++) {
			int level = i;
			Button("BuyLevel" + level, shopPanel, () => { buy.Setcommodity(level); buy.costmeney(prices[level - 1]); });
		}
		Button("BuyHert", shopPanel, () => { buy.Setcommodity(5); buy.costmeney(100); });

		// Heroes: five characters, each with its gun levels 0 to 4, bullets hurting more by level.
		List<AudioClip> clips = new List<AudioClip>();
		foreach (string clip in new[] { "land", "jump", "shot", "energyfood", "healthfood" }) clips.Add(new AudioClip { name = clip });
		GameObject huDun = Engine.Prefab("HuDun");
		huDun.AddComponent<HuDonControl>();
		GameObject[] bullets = new GameObject[5];
		// Bullet level l hurts 10 + 5 * l, giving 10, 15, 20, 25 and 30. All move at speed 10, are
		// named Bullet and are untagged.
		for (int l = 0; l < 5; l++) bullets[l] = Bullet("Bullet", "Untagged", 10, 10 + 5 * l);
		GameObject[] characters = new GameObject[5];
		for (int c = 0; c < 5; c++) {
			PlayerControl[] levels = new PlayerControl[5];
			// Prefab names run from Character01 (character 1, level 0) to names such as
			// Character03_3 (character 3, level 3). Each level gets the bullet of its own level.
			for (int l = 0; l < 5; l++) levels[l] = Hero(Engine.Prefab("Character0" + (c + 1) + (l == 0 ? "" : "_" + l)), bullets[l], clips, huDun);
			// Every level of a character points at all five level objects of that same character,
			// itself included.
			foreach (PlayerControl level in levels) {
				level.level0 = levels[0].gameObject;
				level.level1 = levels[1].gameObject;
				level.level2 = levels[2].gameObject;
				level.level3 = levels[3].gameObject;
				level.level4 = levels[4].gameObject;
			}
			characters[c] = levels[0].gameObject;
		}
		GameObject[] players = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// Player1 sits at x -10 and Player2 at x -8.5, each tagged with its own name. With a
			// 1.6-high box, y 0.8 puts their feet on the ground top at 0.
			players[i] = Obj("Player" + (i + 1), i == 0 ? -10 : -8.5f, 0.8f, null, true, "Player" + (i + 1));
			// Both players start with the level 0 bullet and, through Hero, the same keys.
			PlayerControl p = Hero(players[i], bullets[0], clips, huDun);
			p.playerindex = i + 1;
			p.XueTiao = xueTiao[i];
			p.NengLiangTiao = nengLiangTiao[i];
			p.goldText = gold[i];
			p.shop = shop.transform;
			p.shopPanel = shopPanel;
			p.FinishPanel = finish;
			p.FinishPanelb = finishb;
			p.winerText = winerText;
			p.finishText = finishText;
			p.awordBox = awordBox;
		}

		// The camera starts over Player1 at x -10, and both follow scripts get the same limits,
		// -12 to 12.
		GameObject camera = Obj("Main Camera", -10, 0);
		camera.transform.localPosition.z = -10;
		FollowTarget follow = camera.AddComponent<FollowTarget>();
		follow.player = players[0].transform;
		follow.startx = -12;
		follow.endx = 12;
		FollowTarget2 follow2 = camera.AddComponent<FollowTarget2>();
		follow2.player1 = players[0].transform;
		follow2.player2 = players[1].transform;
		follow2.startx = -12;
		follow2.endx = 12;

		for (int i = 1; i <= 5; i++) {
			Obj("Head0" + i, -12, 5, null, true);
			// Head1 objects sit at local (12, 0) under Player2Hp at (0, 5), so at world (12, 5),
			// level with the Head0 objects at (-12, 5).
			Obj("Head1" + i, 12, 0, player2Hp, true);
		}

		// Enemies: shooters facing left (their gun points at the left), turrets, dogs.
		GameObject enemyBullet = Bullet("EnemyBullet", "EnemyBullet", 8, 10);
		// Unit tags each prefab with its own name, so Enemy01, Enemy03, Enemy04 and Dog are also
		// their tags. Enemy01 has 30 hp and gives 100 gold; Enemy04 has 50 hp and gives 200.
		GameObject enemy01 = Shooter("Enemy01", 30, 100, enemyBullet);
		GameObject enemy04 = Shooter("Enemy04", 50, 200, enemyBullet);
		GameObject enemy03 = Unit("Enemy03", 0.8f, 1.6f);
		Enemy03Control turret = enemy03.AddComponent<Enemy03Control>();
		turret.Hp = 40;
		turret.goldvalue = 150;
		turret.bulletPerfab = enemyBullet;
		// Both turret gun points are on its left, at heights 0 and -0.4 from its centre.
		turret.gunpos1 = Obj("gunpos1", -0.6f, 0, enemy03).transform;
		turret.gunpos2 = Obj("gunpos2", -0.6f, -0.4f, enemy03).transform;
		GameObject dog = Unit("Dog", 0.8f, 0.6f);
		DogControl dogControl = dog.AddComponent<DogControl>();
		dogControl.Hp = 20;
		dogControl.moveSpeed = 2;
		dogControl.goldvalue = 50;
		GameObject path = Obj("pathPoint", 0, 0);
		// Point0 to Point3 sit at x 6, 8.5, 11 and 13.5, at y 0.3, the centre height at which the
		// dog's 0.6-high box rests on the ground.
		float[] pointx = { 6, 8.5f, 11, 13.5f };
		for (int i = 0; i < pointx.Length; i++) Obj("Point" + i, pointx[i], 0.3f, path);

		GameObject enemy = Obj("Enemy", 0, 0);
		EnemyCreate create = enemy.AddComponent<EnemyCreate>();
		// IslandBp1 at (3, 2) and LandBp1 at (10, 2) are also world positions, since Enemy is at
		// the origin.
		create.IslandBp = new List<Transform> { Obj("IslandBp1", 3, 2, enemy).transform };
		create.LandBp = new List<Transform> { Obj("LandBp1", 10, 2, enemy).transform };
		create.finalpanel = Obj("FinalPanel", 0, 0, null, false);
		create.winText = Label("WinText", "", create.finalpanel);
		create.createtime = 3;
		create.resttime = 20;
		create.time = time;
		create.shopbg = shopBg;
		// Index 1 of this list is the dog, not an Enemy02.
		create.EnemyPerfab = new List<GameObject> { enemy01, dog, enemy03, enemy04 };

		// Starts inactive. Its twelve spots run along y 1 from x -2 (i = 0) to x 9 (i = 11).
		GameObject foodManager = Obj("FoodManager", 0, 0, null, false);
		FoodControl food = foodManager.AddComponent<FoodControl>();
		food.FoodPos = new List<Transform>();
		for (int i = 0; i < 12; i++) food.FoodPos.Add(Obj("FoodPos" + (i + 1), i - 2, 1, foodManager).transform);
		food.Food_Pow = Food("Food_Pow");
		food.Food_Hert = Food("Food_Hert");

		// SceneMode is handed both players, the five level 0 characters, and the stage's bars,
		// markers, shop, food manager, spawner and timer.
		SceneMOdeControl mode = Obj("SceneMode", 0, 0).AddComponent<SceneMOdeControl>();
		mode.Player1God = Obj("Player1God", -10, 5, null, false);
		mode.Player2God = Obj("Player2God", 10, 5, null, false);
		mode.Player2Hp = player2Hp;
		mode.Player1Pow = pow[0];
		mode.Player2Pow = pow[1];
		mode.FoodManager = foodManager;
		mode.Shop = shop;
		mode.Player1 = players[0];
		mode.Player2 = players[1];
		mode.Character01 = characters[0];
		mode.Character02 = characters[1];
		mode.Character03 = characters[2];
		mode.Character04 = characters[3];
		mode.Character05 = characters[4];
		mode.enemy = enemy;
		mode.timepanel = timePanel;

		KaiFang kaiFang = Obj("KaiFang", 0, 0).AddComponent<KaiFang>();
		kaiFang.tt = Label("KaiFangText", "KaiFang", null);
		kaiFang.tt.gameObject.SetActive(false);
		Button("KaiFangButton", null, kaiFang.Show);

		ShopControl icons = Obj("ShopIcons", 0, -2).AddComponent<ShopControl>();
		icons.sprites = new List<Sprite> { new Sprite { name = "dark" }, new Sprite { name = "lit" } };
		icons.sr1 = Picture("Icon1", 1, icons.gameObject);
		icons.sr2 = Picture("Icon2", 1, icons.gameObject);
		icons.sr3 = Picture("Icon3", 1, icons.gameObject);
		icons.sr4 = Picture("Icon4", 1, icons.gameObject);
		Button("ShopIconsButton", null, icons.Setbutton);
	}

	// A hero as its prefab holds it, with player 1's keys W, A, D, J and E.
	static PlayerControl Hero(GameObject hero, GameObject bullet, List<AudioClip> clips, GameObject huDun) {
		// The gun point is made a child of the hero, so on a prefab it becomes part of the prefab.
		// It sits 0.6 right of centre and 0.3 below.
		PlayerControl p = hero.AddComponent<PlayerControl>();
		p.moveSpeed = 5;
		p.jumpKey = KeyCode.W;
		p.leftKey = KeyCode.A;
		p.rightKey = KeyCode.D;
		p.attackKey = KeyCode.J;
		p.openKey = KeyCode.E;
		p.audioClips = clips;
		p.bulletperfab = bullet;
		p.gunpos = Obj("gunpos", 0.6f, -0.3f, hero).transform;
		p.HuDun = huDun;
		hero.AddComponent<Animator>();
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<AudioSource>();
		Box(hero, 0.8f, 1.6f);
		return p;
	}

	static GameObject Shooter(string name, float hp, float goldvalue, GameObject bullet) {
		// Shooters carry their gun point at x -0.6, left of centre, opposite the heroes', and move
		// at speed 1.
		GameObject shooter = Unit(name, 0.8f, 1.6f);
		EnemyControl e = shooter.AddComponent<EnemyControl>();
		e.Hp = hp;
		e.goldvalue = goldvalue;
		e.moveSpeed = 1;
		e.bulletPerfab = bullet;
		e.gunpos = Obj("gunpos", -0.6f, -0.3f, shooter).transform;
		return shooter;
	}

	static GameObject Unit(string name, float width, float height) {
		GameObject unit = Engine.Prefab(name);
		unit.tag = name;
		unit.AddComponent<Animator>();
		unit.AddComponent<Rigidbody2D>();
		unit.AddComponent<AudioSource>();
		Box(unit, width, height);
		return unit;
	}

	static GameObject Bullet(string name, string tag, float speed, float hurt) {
		GameObject bullet = Engine.Prefab(name);
		bullet.tag = tag;
		BulletControl b = bullet.AddComponent<BulletControl>();
		b.moveSpeed = speed;
		b.hurtNum = hurt;
		// A gravity scale of 0 cancels the engine's fall step for bullets.
		bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(bullet, 0.2f, 0.1f);
		return bullet;
	}

	static GameObject Food(string name) {
		GameObject food = Engine.Prefab(name);
		food.tag = name;
		food.AddComponent<Rigidbody2D>();
		Box(food, 0.5f, 0.5f);
		return food;
	}

	static GameObject Picker(string name, int n, Transform[] heroes, GameObject panel) {
		GameObject picker = Obj(name, -4, 0, panel);
		SelectCharacter select = picker.AddComponent<SelectCharacter>();
		select.n = n;
		select.hero01 = heroes[0];
		select.hero02 = heroes[1];
		select.hero03 = heroes[2];
		select.hero04 = heroes[3];
		select.hero05 = heroes[4];
		picker.AddComponent<AudioSource>();
		return picker;
	}

	static GameObject Obj(string name, float x, float y, GameObject parent = null, bool active = true, string tag = "Untagged") {
		// The position is local to the parent. Passing the parent to the constructor makes a child
		// of a prefab part of that prefab.
		GameObject go = new GameObject(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.tag = tag;
		// SetActive comes last. While a scene is being built it awakes nothing, so Awake waits
		// until the builder returns.
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, string text, GameObject parent) {
		Text label = Obj(name, 0, 0, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, float fill, GameObject parent) {
		Image image = Obj(name, 0, 0, parent).AddComponent<Image>();
		image.fillAmount = fill;
		return image;
	}

	static void Button(string name, GameObject parent, Action onClick) {
		Host.Button(Obj(name, 0, 0, parent), onClick);
	}

	static void Box(GameObject go, float width, float height) {
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
	}
}
