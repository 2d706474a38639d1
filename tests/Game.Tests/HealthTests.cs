/*
 * Checks that a bullet costs an enemy five health at most once per second, alerts its disabled AI,
 * and does nothing when the enemy fired it itself.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HealthTests
{
	static GameObject Bullet(GameObject fireSource)
	{
		var bullet = new GameObject("bullet");
		bullet.AddComponent<BulletScript>().fireSource = fireSource;
		return bullet;
	}

	[Fact]
	public void BulletsTakeFiveHealthOnceASecondAndSpareTheirShooter()
	{
		World.Reset();
		var shooter = new GameObject("shooter");
		var enemy = new GameObject("enemy");
		enemy.AddComponent<Animator>();
		enemy.AddComponent<EnemyAI>().enabled = false;
		var health = enemy.AddComponent<healthController>();
		// One frame step lets the added components run their startup before any bullet arrives.
		World.Step(World.FrameLength);

		GameObject first = Bullet(shooter);
		World.SendMessage(first, "OnCollisionEnter", enemy);
		World.SendMessage(Bullet(shooter), "OnCollisionEnter", enemy);
		// Two hits in the same instant leave power at 10, so the second hit inside the same second
		// is ignored.
		Assert.Equal(10f, health.power);
		Assert.True(enemy.GetComponent<EnemyAI>().isAlert);

		// Waiting just over a second removes the first bullet and allows the next hit to count
		// again.
		World.Step(1.02f);
		Assert.True(first == null);
		GameObject own = Bullet(enemy);
		World.SendMessage(own, "OnCollisionEnter", enemy);
		Assert.Equal(10f, health.power);
		World.SendMessage(Bullet(shooter), "OnCollisionEnter", enemy);
		Assert.Equal(5f, health.power);
		World.Step(World.FrameLength);
		// The enemy's own bullet is not destroyed by hitting its shooter.
		Assert.True(own != null);
	}
}
