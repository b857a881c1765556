/*
 * Checks the rules and branches that the jobs rest on, each test played from the menu in frames of
 * 0.02 s. Several tests play a second time after Host.Start to compare single, co-op and fight
 * modes on the same stage.
 */
using UnityEngine;
using Xunit;

// The rules and branches the jobs rest on.
public class RuleTests : GameTest {
	[Fact]
	public void StartInSingleModeLogsTheMissingSecondPickerAndKeepsItsIndex() {
		Do("click SingleButton\nclick Stage1Button\npress D\nclick StartButton");
		// Single mode has no second picker, so its absence is logged. index2 keeps its default of
		// 0, while one press of D gives index1 a value of 1.
		Assert.Contains("P2Select not found", Log);
		Assert.Equal(1, GameModeControl.gmc.index1);
		Assert.Equal(0, GameModeControl.gmc.index2);
	}

	[Fact]
	public void SingleSetUpHidesPlayer2AndTheOtherPortraitsAndFollowsTheOneHero() {
		Play("Single", 1, "press D\npress D");
		Assert.Equal("Character03(Clone)", Hero(1).name);
		Assert.Null(GameObject.FindWithTag("Player2"));
		Assert.Null(Find("XueTiao2"));
		Assert.Equal(new[] { "Head03" }, Shown("Head"));
		Assert.False(Find("Main Camera").GetComponent<FollowTarget2>().enabled);
		Assert.Equal(Hero(1).transform, Find("Main Camera").GetComponent<FollowTarget>().player);
	}

	[Fact]
	public void CoopSetUpGivesPlayer2ItsChoiceAndTheArrowKeys() {
		Play("Double", 1, "press D\npress RightArrow\npress RightArrow\npress RightArrow");
		Assert.Equal("Character02(Clone)", Hero(1).name);
		Assert.Equal("Character04(Clone)", Hero(2).name);
		// Player 2's fourth hero shows Head14, since its portraits are numbered from Head11.
		Assert.Equal(new[] { "Head02", "Head14" }, Shown("Head"));
		Do("hold LeftArrow\nwait 10\nrelease LeftArrow");
		// Ten frames of LeftArrow move only player 2, to -9.5, while player 1 stays at -10.
		Assert.Equal(-9.5f, Hero(2).transform.position.x, 3);
		Assert.Equal(-10f, Hero(1).transform.position.x, 3);
	}

	[Fact]
	public void EachHitDoublesAnEnemysRange() {
		Play("Single", 1);
		// After walking right for 35 frames the hero is out of range and keeps full health. One
		// shot at the enemy doubles its range, so the enemy reaches the hero within 100 frames.
		Do("wait 150\nhold D\nwait 35\nrelease D\nwait 100");
		Assert.Equal(1f, Fill("XueTiao1"));
		Do("press J\nwait 100");
		Assert.True(Fill("XueTiao1") < 1);
	}

	[Fact]
	public void OnStage4EnemiesWalkAtTheHeroAndEnemy04SeesTwiceAsFarAndHitsEitherHeroFor20() {
		Play("Single", 4);
		Do("wait 150\nset Enemy01(Clone) EnemyControl Hp 10\npress J\nwait 60");
		Assert.Null(Find("Enemy01(Clone)"));
		Until(() => Fill("XueTiao1") < 1);
		// Enemy04 hits from 8 to 10 units away, and a fill of 0.8 is one 20-point hit.
		Assert.InRange(X("Enemy04(Clone)") - X("Character01(Clone)"), 8, 10);
		Assert.Equal(0.8f, Fill("XueTiao1"), 3);
		Host.Start();
		Play("Double", 4);
		Do("wait 150");
		Kill("Enemy01");
		Do("hold RightArrow\nwait 100\nrelease RightArrow");
		Until(() => Fill("XueTiao2") < 1);
		Assert.Equal(0.8f, Fill("XueTiao2"), 3);
	}

	[Fact]
	public void TheShopOpensOnlyWhileNoEnemyIsLeft() {
		Play("Single", 1);
		Do("hold A\nwait 10\nrelease A\nwait 150\npress E");
		Assert.Null(Find("ShopPanel"));
		// With Enemy01 and the dog alive, E opens nothing; once both are killed, it opens the
		// shop.
		Kill("Enemy01", "Dog");
		Do("wait 2\npress E");
		Assert.NotNull(Find("ShopPanel"));
	}

	[Fact]
	public void CoopLossHandsTheCameraToTheOtherHeroAndTheSecondLossEndsTheGame() {
		Play("Double", 1);
		// Hero 1 loses by walking left 130 frames. The player count drops to 1 and the camera
		// follows hero 2.
		Do("hold A\nwait 130\nrelease A\nhold RightArrow\nwait 10\nrelease RightArrow\nwait 1");
		Assert.Equal(1, GameModeControl.gmc.players);
		Assert.Equal(Hero(2).transform.position.x, X("Main Camera"), 3);
		Assert.Null(Find("FinishPanelb"));
		Do("hold LeftArrow\nwait 150\nrelease LeftArrow");
		Assert.Equal("Don't be sad man", Text("FinishText"));
	}

	[Fact]
	public void InAFightTheOtherPlayersBulletsHurtBelowZeroOrAFallNamesTheWinner() {
		Play("Fight", 1);
		Do("press LeftArrow");
		// Ten 10-point hits bring player 1 to exactly 0, which is not a loss. Player 2 then loses
		// by walking right for 320 frames. In the replay an eleventh hit goes below zero, and
		// player 2 wins.
		for (int i = 0; i < 10; i++) Do("press Keypad1\nwait 3");
		Do("wait 30");
		Assert.Equal(0f, Fill("XueTiao1"), 3);
		Assert.Null(Find("FinishPanel"));
		Do("hold RightArrow\nwait 320\nrelease RightArrow");
		Assert.Equal("Player1 is Winner", Text("WinerText"));
		Host.Start();
		Play("Fight", 1);
		Do("press LeftArrow");
		for (int i = 0; i < 11; i++) Do("press Keypad1\nwait 3");
		Do("wait 30");
		Assert.Equal("Player2 is Winner", Text("WinerText"));
	}

	[Fact]
	public void GoldSpentInTheShopStaysSpentAcrossTheUpgradeAndTheNextKill() {
		Play("Single", 1);
		Do("set Enemy EnemyCreate createtime 1000\nset Gold1 Text text 300\nhold A\nwait 10\nrelease A\npress E\nclick BuyHert\nclick BuyLevel1");
		Assert.Equal(new[] { "afford", "nafford", "nafford", "nafford", "afford" }, Sprites("Level1Image", "Level2Image", "Level3Image", "Level4Image", "HertImage"));
		Do("press E\nset Enemy EnemyCreate createtime 0\nwait 2\nset Enemy01(Clone) EnemyControl Hp 10\npress J\nwait 100");
		// 300 gold less 100 for the heart and 100 for Level 1, plus 100 for Enemy01, gives 200. A
		// createtime of 1000 holds the spawn back until the shopping is done.
		Assert.Equal("200", Text("Gold1"));
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void TheShieldBoxAlsoShowsInAFightAndTheShieldStaysWithTheUpgradedHero() {
		Play("Fight", 1);
		Do("hold D\nwait 40\nrelease D");
		for (int i = 0; i < 10; i++) Do("press W\nwait 45");
		Assert.NotNull(Find("AwordBox"));
		// Walking 160 frames takes the box and the food, and the shield then stays with the
		// upgraded hero.
		Do("hold D\nwait 160\nrelease D\nwait 1");
		Assert.Equal("Character01_1(Clone)", Hero(1).name);
		Assert.Equal(X("Character01_1(Clone)"), X("HuDun(Clone)"));
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void PlayerBulletsPassThroughTheOtherHeroInCoopAndThroughFood() {
		Play("Double", 1);
		Do("press LeftArrow\npress Keypad1\nwait 20");
		// Player 2's bullet, fired left, passes through hero 1 beyond x -11.
		Assert.True(GameObject.FindWithTag("Bullet02").transform.position.x < -11);
		Host.Start();
		Play("Fight", 1);
		Do("hold D\nwait 30\nrelease D\npress J\nwait 100");
		// In a fight, player 1's bullet passes through the food and travels beyond x 10.
		Assert.True(GameObject.FindWithTag("Bullet01").transform.position.x > 10);
	}
}
