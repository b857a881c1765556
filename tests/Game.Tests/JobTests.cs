using UnityEngine;
using Xunit;

// One test a job of the game, played from the menu.
public class JobTests : GameTest {
	[Fact]
	public void ShootingFiresFromTheGunPointTheWayTheHeroFacesAndTheBulletIsGoneOnAHit() {
		Play("Single", 1);
		Do("wait 150\npress A\npress J\npress D\npress J\nwait 2");
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet01");
		float hero = X("Character01(Clone)");
		Assert.True(bullets[0].transform.position.x < hero - 0.6f && bullets[1].transform.position.x > hero + 0.6f);
		Do("wait 80");
		Assert.Equal(new[] { bullets[0] }, GameObject.FindGameObjectsWithTag("Bullet01"));
		Assert.True(bullets[0].transform.position.x < hero - 15);
	}
}
