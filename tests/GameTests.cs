/*
 * Drive the built scene one frame at a time and check what the game scripts do. xUnit makes a new
 * GameTests for each test, so the field initializer rebuilds the scene and resets the static
 * Engine state every time. Tests steer the game by writing straight into the static Input sets or
 * calling script methods, then step Engine.Frame through Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	GameObject player = GameScene.Build();

	/// <summary>
	/// Returns the first matching component in scene order; prefabs are outside Engine.objects and
	/// never match.
	/// </summary>
	static T Find<T>() where T : class => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	static GameObject[] Tagged(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
	/// <summary>
	/// Instantiate wakes the copy at once; its Start runs on the next frame played.
	/// </summary>
	static GameObject Spawn(GameObject prefab, float x, float z) => (GameObject)Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
	static GameObject Enemy(float x, float z) => Spawn(Find<EnemyManager>().enemy[0], x, z);

	static void Play(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	[Fact]
	public void WalkingAndTurning()
	{
		Input.held.Add(KeyCode.W);
		Play(10);
		Assert.True(player.transform.position.z > 0.5f && player.GetComponent<Animator>().GetBool("Walking"));
		// Escape, and later the click, are cleared after one frame, while held W and the Mouse X
		// axis persist.
		Input.down.Add(KeyCode.Escape);
		Play(1);
		Input.axes["Mouse X"] = 1;
		Play(10);
		Assert.Equal((CursorLockMode.None, 1f), (Cursor.lockState, player.transform.forward.z));
		Input.buttonsDown.Add(0);
		Play(10);
		Assert.True(Cursor.lockState == CursorLockMode.Locked && player.transform.forward.x > 0.1f);
	}

	[Fact]
	public void ChoosingABullet()
	{
		Input.mouseScrollDelta.y = -1;
		Play(1);
		Assert.Equal("Hipster", Assert.Single(Engine.objects, o => o.GetComponent<BulletSelector>() != null && o.GetComponent<Text>().enabled).GetComponent<Text>().text);
		Input.mouseScrollDelta.y = 1;
		Play(1);
		Assert.Equal(BulletsTypes.Dos, Find<PlayerBullets>().SelectedBullet);
	}

	[Fact]
	public void PickingUp()
	{
		// With the spawner off, the pickup at the origin lies inside the player's radius-1
		// collider, so it triggers on the first frame.
		Find<PickupsSpawner>().enabled = false;
		var pickup = Spawn(Find<PickupsSpawner>().PickupPrefab, 0, 0);
		Play(1);
		var type = pickup.GetComponent<SpriteRenderer>().sprite.name.Split(' ')[0];
		Assert.Equal("X 1", Engine.objects.Single(o => o.name == type + " Count").GetComponent<Text>().text);
		Assert.DoesNotContain(pickup, Engine.objects);
	}

	[Fact]
	public void PickupsSpawning()
	{
		var spawner = Find<PickupsSpawner>();
		// Far from the spawn area no pickup is collected; 99 frames bring time to 1.98 s and two
		// more to 2.02 s.
		player.transform.position = new Vector3(50, 0, 50);
		Play(99);
		Assert.Single(Tagged("Pickup"));
		Play(2);
		Assert.Equal(2, Tagged("Pickup").Length);
		Assert.All(Tagged("Pickup").Select(p => p.transform.position),
			p => Assert.True(p.x >= spawner.MinX && p.x <= spawner.MaxX && p.z >= spawner.MinZ && p.z <= spawner.MaxZ));
	}

	[Fact]
	public void Shooting()
	{
		Find<PickupsSpawner>().enabled = false;
		var shooting = Find<PlayerShooting>();
		var bullets = shooting.PlayerBullets;
		Play(1);
		// The first frame lets Start run; with no LadyCat bullets held, a click is expected to
		// fire nothing.
		bullets.SelectedBullet = BulletsTypes.LadyCat;
		Input.buttonsDown.Add(0);
		Play(1);
		Assert.Null(Find<Bullet>());
		bullets.AddBullets(BulletsTypes.LadyCat);
		Input.buttonsDown.Add(0);
		Play(1);
		Assert.True(Find<Bullet>().transform.position == shooting.BulletSpawningPosition.position);
		Assert.Equal(("LadyCat bullet", 0), (Find<SpriteRenderer>().sprite.name, bullets.GetBulletsCount(BulletsTypes.LadyCat)));
	}

	[Fact]
	public void BulletFlightAndHit()
	{
		// One frame at speed 10 and step 0.02 moves the bullet from z 20 to 20.2; the enemy waits
		// at z 30.
		var shot = Spawn(Find<PlayerShooting>().BulletPrefab, 0, 20).GetComponent<Bullet>();
		shot.Go(new Vector3(0, 0, 2), BulletsTypes.Dos);
		var enemy = Enemy(0, 30).GetComponent<EnemyHealth>();
		Play(1);
		Assert.Equal(20 + shot.Speed * Time.deltaTime, shot.transform.position.z, 3);
		Play(50);
		Assert.True(enemy.currentHealth < 1);
	}

	[Fact]
	public void EnemySpawning()
	{
		var manager = Find<EnemyManager>();
		while (Tagged("Enemy").Length == 0 && Time.time < 4)
			Play(1);
		Assert.True(Time.time >= manager.spawnTime);
		Assert.Equal(manager.enemy.Select(e => e.name + "(Clone)"), Tagged("Enemy").Select(e => e.name));
		Assert.All(Tagged("Enemy").Zip(manager.spawnPoints),
			p => Assert.True(p.First.transform.position == p.Second.position && p.First.transform.forward == p.Second.forward));
	}

	[Fact]
	public void EnemyChase()
	{
		var agent = Enemy(0, 10).GetComponent<NavMeshAgent>();
		player.transform.position = new Vector3(3, 0, 0);
		Play(1);
		Assert.True(agent.destination == player.transform.position && !agent.isStopped);
		agent.GetComponent<EnemyHealth>().currentHealth = 0;
		Play(1);
		Assert.True(agent.isStopped);
	}

	[Fact]
	public void EnemyDeath()
	{
		var enemy = Enemy(0, 10);
		var health = enemy.GetComponent<EnemyHealth>();
		health.currentHealth = 2;
		health.takeHit(1, Vector3.up);
		Assert.Equal((1, "Dos hit"), (health.currentHealth, enemy.GetComponent<AudioSource>().played.Single().name));
		health.takeHit(1, Vector3.up);
		Assert.False(enemy.GetComponent<Rigidbody>().isKinematic || enemy.GetComponent<NavMeshAgent>().enabled || enemy.GetComponent<EnemyMovement>().enabled);
		Assert.True(enemy.GetComponent<Animator>().GetBool("Die"));
		// 145 frames end at 2.9 s and 155 at 3.1 s, so removal is expected in between.
		Play(145);
		Assert.Contains(enemy, Engine.objects);
		Play(10);
		Assert.DoesNotContain(enemy, Engine.objects);
	}

	[Fact]
	public void EnemyAttack()
	{
		// At distance 1 the two radius-1 colliders overlap on the first frame; afterwards the
		// enemy is moved well out of reach.
		var enemy = Enemy(1, 0);
		var health = player.GetComponent<PlayerHealth>();
		Play(1);
		Assert.Equal(2, health.currentHealth);
		enemy.transform.position = new Vector3(0, 0, 30);
		Play(110);
		Assert.Equal(2, health.currentHealth);
	}

	[Fact]
	public void PlayerDamageAndGameOver()
	{
		var health = player.GetComponent<PlayerHealth>();
		var flash = health.hitFlash.GetComponent<Image>();
		Play(1);
		// The test expects two hits within one frame to leave health at 2.
		health.takeHit(1);
		health.takeHit(1);
		Assert.Equal((2, 0.7f), (health.currentHealth, flash.color.a));
		Play(102);
		Assert.True(health.hitFlash.activeSelf && flash.color.a < 0.2f);
		health.takeHit(1);
		Play(102);
		Assert.False(health.gameOver.activeSelf);
		health.takeHit(1);
		Assert.True(health.gameOver.activeSelf && player.GetComponent<AudioSource>().played.Single() == health.gameOverSound);
	}

	[Fact]
	public void Billboard()
	{
		var pickup = Spawn(Find<PickupsSpawner>().PickupPrefab, 4, 4);
		Play(1);
		// With the player unmoved at the origin, the camera sits at (0, 5, -6), so the flattened
		// look is (-4, 0, -10).
		var look = Camera.main.transform.position - pickup.transform.position;
		look.y = 0;
		Assert.True(pickup.transform.forward == look.normalized);
	}

	[Fact]
	public void Weapon()
	{
		// firstWeaponCount is static and survives between tests, so only the increase is checked.
		var count = Manager.firstWeaponCount;
		player.transform.position = Find<Weapon>().transform.position;
		Play(1);
		Assert.Equal(count + 1, Manager.firstWeaponCount);
	}
}
