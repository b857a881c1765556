/*
 * Plays each job of the game from the menu through the host's text commands and checks what a
 * player would see: texts, bar fills, sprite names, positions and which objects exist. Time moves
 * in frames of the stub's fixed 0.02 s, so a wait of 50 is one second. Tests that play twice call
 * Host.Start again before their second Play.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the game, played from the menu.
public class JobTests : GameTest {
	[Fact]
	public void MenuModeButtonShowsTheStagePanelAndHelpShowsAndHides() {
		Do("click FightButton");
		Assert.Equal("Fight", Text("ModeName"));
		Assert.Equal(3, GameModeControl.gmc.mode);
		// CloseButton shuts the stage panel first, so the Help clicks that follow only toggle the
		// introduce panel.
		Do("click CloseButton\nclick HelpButton");
		Assert.Null(Find("StagePanel"));
		Assert.NotNull(Find("IntroducePanel"));
		Do("click HelpButton");
		Assert.Null(Find("IntroducePanel"));
	}

	[Fact]
	public void StageButtonOpensHeroSelectWithTheSecondPickerOnlyForTwoPlayers() {
		Do("click SingleButton\nclick Stage2Button");
		Assert.NotNull(Find("P1Select"));
		Assert.Null(Find("P2Select"));
		Do("click BackButton");
		Assert.Null(Find("SelectPanel"));
		Do("click DoubleButton\nclick Stage2Button");
		Assert.NotNull(Find("P2Select"));
	}

	[Fact]
	public void HeroSelectKeepsEachCursorInTheRowAndStartStoresBothChoices() {
		// Five presses of D take player 1's cursor from the first hero to the fifth, where it
		// stays at the row's end. LeftArrow then RightArrow leave player 2 on the second hero,
		// because the left move from the first hero is refused.
		Do("click DoubleButton\nclick Stage3Button\npress D\npress D\npress D\npress D\npress D\npress LeftArrow\npress RightArrow");
		Assert.Equal(X("Hero05"), X("P1Select"));
		Assert.Equal(X("Hero02"), X("P2Select"));
		Do("click StartButton");
		// Indexes are zero-based: Hero05 is stored as 4 and Hero02 as 1.
		Assert.Equal(4, GameModeControl.gmc.index1);
		Assert.Equal(1, GameModeControl.gmc.index2);
		// Level 5 is the loading scene, and the chosen stage opens from it later, as the next test
		// shows for stage 2.
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void LoadingCountsUpWithTheBarOnOneBackgroundThenOpensTheStage() {
		Do("click SingleButton\nclick Stage2Button\nclick StartButton");
		Assert.Single(Shown("Bg"));
		List<string> shown = new List<string> { Text("Progress") };
		// Each new percentage is recorded once. On every frame the bar must equal that percentage
		// over 100, so 37% needs a fill of 0.37 to three places.
		for (int i = 0; i < 200 && Application.loadedLevel == 5; i++) {
			if (shown.Last() != Text("Progress")) shown.Add(Text("Progress"));
			Assert.Equal(int.Parse(shown.Last().TrimEnd('%')) / 100f, Fill("Loading"), 3);
			Do("wait 1");
		}
		// All 101 values from 0% to 100% must appear in order, with none skipped.
		Assert.Equal(Enumerable.Range(0, 101).Select(i => i + "%"), shown);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void FightSetUpPlacesTheChosenHeroesAndShowsEnergyAndFoodInsteadOfEnemiesAndShop() {
		Play("Fight", 1, "press D\npress RightArrow\npress RightArrow");
		Assert.Equal("Character02(Clone)", Hero(1).name);
		Assert.Equal("Character03(Clone)", Hero(2).name);
		// Player 2's portraits are numbered from Head11, so its third hero shows Head13.
		Assert.Equal(new[] { "Head02", "Head13" }, Shown("Head"));
		Assert.All(new[] { "TimePanel", "Enemy", "Shop", "Player1", "Player2" }, name => Assert.Null(Find(name)));
		Assert.Equal(new[] { "NengLiangTiao1", "NengLiangTiao2" }, Shown("NengLiangTiao"));
		Assert.Equal(12, Shown("Food_").Length);
		Assert.False(Find("Main Camera").GetComponent<FollowTarget>().enabled);
		Assert.Equal(Hero(2).transform, Find("Main Camera").GetComponent<FollowTarget2>().player2);
	}

	[Fact]
	public void HeroWalksTurnsAndJumpsOnlyFromTheGroundMovingSlowerInTheAir() {
		Play("Single", 1);
		Transform hero = Hero(1).transform;
		Do("hold D\nwait 10\nrelease D\npress A");
		// Ten held frames are 0.2 s of walking. The press of A then turns the hero to face left,
		// which gives a negative x scale.
		Assert.Equal(-9.1f, hero.position.x, 3);
		Assert.True(hero.localScale.x < 0);
		// The second W comes while the hero is in the air and must not jump again. Ten frames of A
		// then move the hero only 0.6, from -9.1 to -9.7.
		Do("press W\nwait 10\npress W\nhold A\nwait 10\nrelease A");
		Assert.Equal(-9.7f, hero.position.x, 2);
		float top = 0;
		// Clamping with the running top as the lower bound keeps the highest y seen over the 80
		// frames.
		for (int i = 0; i < 80; i++) { Do("wait 1"); top = Mathf.Clamp(hero.position.y, top, 99); }
		Do("hold D\nwait 10\nrelease D");
		Assert.InRange(top, 3.5f, 4.1f);
		Assert.Equal(0.8f, hero.position.y, 2);
		Assert.Equal(-8.7f, hero.position.x, 2);
	}

	[Fact]
	public void ShootingFiresFromTheGunPointTheWayTheHeroFacesAndTheBulletIsGoneOnAHit() {
		Play("Single", 1);
		// After 150 frames the hero fires once facing left and once facing right.
		Do("wait 150\npress A\npress J\npress D\npress J\nwait 2");
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet01");
		float hero = X("Character01(Clone)");
		// The first bullet found is taken as the one fired left. Each bullet must start more than
		// 0.6 from the hero's x.
		Assert.True(bullets[0].transform.position.x < hero - 0.6f && bullets[1].transform.position.x > hero + 0.6f);
		Do("wait 80");
		// 80 frames later only the left bullet remains, because the right one has hit something.
		// The left one has flown more than 15 units.
		Assert.Equal(new[] { bullets[0] }, GameObject.FindGameObjectsWithTag("Bullet01"));
		Assert.True(bullets[0].transform.position.x < hero - 15);
	}

	[Fact]
	public void EnemyShootsAHeroInRangeWithACooldownAndItsDeathPaysTheShootersGold() {
		Play("Single", 1);
		Do("wait 150\nhold D\nwait 85\nrelease D\nwait 100");
		// A fill is health over the bar's full size, so 0.8 means a fifth of it was lost to the
		// enemy's bullets.
		Assert.Equal(0.8f, Fill("XueTiao1"), 3);
		Assert.True(Anim("Enemy01(Clone)", "isAttack"));
		ShootDown("Enemy01(Clone)", "EnemyControl");
		Assert.Equal("100", Text("Gold1"));
	}

	[Fact]
	public void Enemy03FiresTwoBulletsAShotAndItsDeathPaysGold() {
		Play("Single", 2);
		// Enemy01 is killed first for 100 gold. The hero then walks 151 frames into Enemy03's
		// range.
		Do("wait 150\nset Enemy01(Clone) EnemyControl Hp 10\npress J\nwait 150\nhold D\nwait 151\nrelease D");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("EnemyBullet").Length);
		Assert.True(Anim("Enemy03(Clone)", "isAttack"));
		Do("wait 80");
		Assert.Equal(0.8f, Fill("XueTiao1"), 3);
		ShootDown("Enemy03(Clone)", "Enemy03Control");
		// 250 is 100 for Enemy01 plus 150 for Enemy03.
		Assert.Equal("250", Text("Gold1"));
	}

	[Fact]
	public void DogPatrolsItsPathJumpingOnStage1HurtsAHeroItTouchesBy10AndPaysGold() {
		Play("Single", 1);
		Do("wait 150\nset Enemy01(Clone) EnemyControl Hp 10\nset Enemy EnemyCreate resttime 1000\npress J\nwait 100");
		Transform dog = Find("Dog(Clone)").transform;
		float left = 99, right = -99, top = 0;
		for (int i = 0; i < 1000; i++) {
			Do("wait 1");
			// These clamps track the smallest x, the largest x and the highest y the dog reaches
			// over 1000 frames.
			left = Mathf.Clamp(left, -99, dog.position.x);
			right = Mathf.Clamp(right, dog.position.x, 99);
			top = Mathf.Clamp(top, dog.position.y, 99);
		}
		Assert.InRange(left, 5.5f, 7);
		Assert.InRange(right, 12.5f, 14);
		Assert.True(top > 0.5f);
		Do("hold D\nwait 165\nrelease D");
		Until(() => Fill("XueTiao1") < 1);
		// One touch takes 10 of 100 hit points, which leaves a fill of 0.9.
		Assert.Equal(0.9f, Fill("XueTiao1"), 3);
		Do("set Dog(Clone) DogControl Hp 5");
		Until(() => { Do("press A\npress J\npress D\npress J"); return Find("Dog(Clone)") == null; }, 100);
		// 150 is Enemy01's 100 plus 50 for the dog.
		Assert.Equal("150", Text("Gold1"));
	}

	[Fact]
	public void WavesCountDownComeTenTimesThenFinalAndCongratulationsOnceAllAreDead() {
		Play("Single", 2);
		Do("wait 150");
		Assert.Equal(new[] { "Enemy01(Clone)", "Enemy03(Clone)" }, Shown("Enemy0"));
		Do("wait 50");
		Assert.Equal("18", Text("Time"));
		// The first wave plus nine waves forced by a resttime of 0 make ten waves of two enemies
		// each, hence 20 enemies. The countdown text then reads final.
		for (int i = 0; i < 9; i++) Do("set Enemy EnemyCreate resttime 0\nwait 252");
		Assert.Equal(20, Shown("Enemy0").Length);
		Assert.Equal("final", Text("Time"));
		Assert.Null(Find("FinalPanel"));
		Kill("Enemy01", "Enemy03");
		Do("wait 2");
		Assert.Equal("congratulations", Text("WinText"));
	}

	[Fact]
	public void ShopOpensNearTheStallWithTheGoldAndIconsByPriceBuysAndWarnsAboutTwoSecondsWhenShort() {
		Play("Single", 1);
		Do("set Gold1 Text text 300\nhold A\nwait 10\nrelease A\npress E");
		string[] icons = { "Level1Image", "Level2Image", "Level3Image", "Level4Image", "HertImage" };
		// At 300 gold the first three upgrades and the heart are affordable, but the fourth
		// upgrade is not.
		Assert.Equal(new[] { "afford", "afford", "afford", "nafford", "afford" }, Sprites(icons));
		Do("click BuyLevel2");
		// Level 2 costs 200. That leaves 100 gold, which affords only Level 1 and the heart.
		Assert.Equal("100", Text("Gold1"));
		Assert.Equal("Character01_2(Clone)", Hero(1).name);
		Assert.Equal(new[] { "afford", "nafford", "nafford", "nafford", "afford" }, Sprites(icons));
		// A second buy at 100 gold spends nothing and shows NotEnough. The warning is still there
		// after 90 frames (1.8 s) and gone by 100 frames (2 s).
		Do("click BuyLevel2\nwait 90");
		Assert.Equal("100", Text("Gold1"));
		Assert.NotNull(Find("NotEnough"));
		Do("wait 10");
		Assert.Null(Find("NotEnough"));
	}

	[Fact]
	public void ShopIconsLightOnlyAboveEachLimit() {
		Play("Single", 1);
		// At 301 gold the first two icons light and at 100 none do. So the first two limits are at
		// least 100 and below 301, and the last two are at least 301.
		Do("set ShopIcons ShopControl gold 301\nclick ShopIconsButton");
		Assert.Equal(new[] { "lit", "lit", "dark", "dark" }, Sprites("Icon1", "Icon2", "Icon3", "Icon4"));
		Do("set ShopIcons ShopControl gold 100\nclick ShopIconsButton");
		Assert.Equal(new[] { "dark", "dark", "dark", "dark" }, Sprites("Icon1", "Icon2", "Icon3", "Icon4"));
	}

	[Fact]
	public void FoodFillsTheEnergyBarTheNinthUpgradesTheGunAndHealthFoodHealsUpTo100() {
		Play("Fight", 1);
		// Player 2 turns left and shoots player 1 three times; a fill of 0.7 is 30 of 100 hit
		// points lost.
		Do("press LeftArrow\npress Keypad1\nwait 3\npress Keypad1\nwait 3\npress Keypad1\nwait 30");
		Assert.Equal(0.7f, Fill("XueTiao1"), 3);
		Do("hold D\nwait 121");
		Assert.Equal(0.3f, Fill("NengLiangTiao1"), 3);
		Assert.Equal(1f, Fill("XueTiao1"), 3);
		Do("wait 80\nrelease D");
		Assert.Equal("Character01_1(Clone)", Hero(1).name);
		// After the ninth food the hero is the upgraded Character01_1 with an energy fill of 0.1,
		// and all 12 foods are gone.
		Assert.Equal(0.1f, Fill("NengLiangTiao1"), 3);
		Assert.Empty(Shown("Food_"));
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void EnemyBulletsBelowZeroEndASingleGameAndStopTheHeroButInCoopLeaveTheGameToTheOther() {
		Play("Single", 1);
		Do("wait 150\nhold D\nwait 85\nrelease D");
		Until(() => Find("FinishPanelb") != null);
		Assert.Equal("Don't be sad man", Text("FinishText"));
		float x = X("Character01(Clone)");
		Do("hold A\nwait 10");
		// Holding A for 10 frames leaves x unchanged, because the hero no longer moves.
		Assert.Equal(x, X("Character01(Clone)"));
		// In co-op the first hero brought below 0, and hit again there, leaves the game to the other.
		Host.Start();
		Play("Double", 1);
		Do("wait 150\nhold D\nwait 85\nrelease D");
		Until(() => Hero(1).Hp < -10);
		Assert.Equal(1, GameModeControl.gmc.players);
		Assert.Null(Find("FinishPanelb"));
	}

	[Fact]
	public void BoughtUpgradeReplacesPlayer2KeepingItsKeysGoldAndLinksAndTheCameraFollows() {
		Play("Double", 1);
		// Player 2 walks left 30 frames to the stall, opens the shop with Keypad2 and buys Level
		// 1, which leaves 200 of its 300 gold.
		Do("set Gold2 Text text 300\nhold LeftArrow\nwait 30\nrelease LeftArrow\npress Keypad2\nclick BuyLevel1");
		PlayerControl hero = Hero(2);
		Assert.Equal("Character01_1(Clone)", hero.name);
		Assert.Equal("200", Text("Gold2"));
		Assert.Equal(hero.transform, Find("Main Camera").GetComponent<FollowTarget2>().player2);
		// The replacement still answers the arrow keys and Keypad1, and it fires one Bullet02.
		Do("hold RightArrow\nwait 10\nrelease RightArrow\npress Keypad1\nwait 1");
		Assert.Equal(-10.5f, hero.transform.position.x, 2);
		Assert.Single(GameObject.FindGameObjectsWithTag("Bullet02"));
	}

	[Fact]
	public void TheTenthBumpOfTheAwordBlockShowsTheBoxThatGivesAShieldFollowingTheHero() {
		Play("Single", 1);
		Do("hold D\nwait 40\nrelease D");
		// The hero stands under the block and jumps every 45 frames. Nine bumps show no box; the
		// tenth shows it.
		for (int i = 0; i < 9; i++) Do("press W\nwait 45");
		Assert.Null(Find("AwordBox"));
		Do("press W\nwait 45");
		Assert.NotNull(Find("AwordBox"));
		Do("hold D\nwait 20\nrelease D");
		Assert.Null(Find("AwordBox"));
		Do("hold A\nwait 5\nrelease A");
		Assert.Equal(X("Character01(Clone)"), X("HuDun(Clone)"));
	}

	[Fact]
	public void CameraFollowsOneHeroWithinTheLevelEndsOrTheMiddleOfTwo() {
		Play("Single", 1);
		Do("hold D\nwait 30\nrelease D\nwait 1");
		Assert.Equal(X("Character01(Clone)"), X("Main Camera"), 3);
		Do("hold A\nwait 60\nrelease A");
		// At -12 the camera stops at the level's left end, although the hero walks on.
		Assert.Equal(-12f, X("Main Camera"));
		Host.Start();
		Play("Double", 1);
		Do("hold RightArrow\nwait 40\nrelease RightArrow\nwait 1");
		// With two heroes the camera sits at their midpoint less 0.75.
		Assert.Equal((X("Character01(Clone)") + Hero(2).transform.position.x) / 2 - 0.75f, X("Main Camera"), 3);
	}

	[Fact]
	public void KaiFangShowsItsTextForAboutFourSeconds() {
		Play("Single", 1);
		// After 190 frames (3.8 s) the text is still shown; after 200 frames (4 s) it is gone.
		Do("click KaiFangButton\nwait 190");
		Assert.NotNull(Find("KaiFangText"));
		Do("wait 10");
		Assert.Null(Find("KaiFangText"));
	}

	[Fact]
	public void FinishPanelAgainReplaysWithTwoPlayersAndBackReturnsToAFreshMenu() {
		Play("Single", 1);
		GameModeControl old = GameModeControl.gmc;
		Do("set GameModeControl GameModeControl players 1\nhold A\nwait 130\nrelease A");
		Assert.Equal("Don't be sad man", Text("FinishText"));
		Do("click AgainButtonb\nwait 2");
		Assert.Equal(1, Application.loadedLevel);
		// Again loads level 1 and sets players back to 2 on the same controller.
		Assert.Equal(2, old.players);
		Assert.Equal(new[] { "Character01(Clone)" }, Shown("Character"));
		Do("hold A\nwait 130\nrelease A\nclick BackButtonb\nwait 1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(new[] { "GameModeControl" }, Shown("GameModeControl"));
		// Back loads the menu, where a single new controller with mode 0 replaces the old one.
		Assert.NotSame(old, GameModeControl.gmc);
		Assert.Equal(0, GameModeControl.gmc.mode);
	}
}
