// The host: builds the scene that Unity's editor holds, then plays each typed line as frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Build resets the engine's static state and returns the player, whose PlayerHealth feeds the
// status line printed after each input line.
var health = GameScene.Build().GetComponent<PlayerHealth>();
for (string line; (line = Console.ReadLine()) != null;)
{
	var words = line.Split();
	// Held keys are replaced on every line, so a key stays down only for that line's frames;
	// Enum.Parse ignores case, so "w" gives KeyCode.W.
	Input.held = words.Where(w => w is "w" or "a" or "s" or "d").Select(w => Enum.Parse<KeyCode>(w, true)).ToHashSet();
	// A word such as "mouse=0.5" sets Mouse X to 0.5; a line without such a word sets it back to
	// 0, the default that FirstOrDefault gives.
	Input.axes["Mouse X"] = words.Where(w => w.StartsWith("mouse=")).Select(w => float.Parse(w[6..])).FirstOrDefault();
	Input.mouseScrollDelta.y = words.Contains("up") ? 1 : words.Contains("down") ? -1 : 0;
	// Clicks, Escape and scroll count for one frame only: Input.EndFrame clears them after the
	// first Engine.Frame, so "10 click" clicks once and then runs nine frames without it.
	if (words.Contains("click"))
		Input.buttonsDown.Add(0);
	if (words.Contains("esc"))
		Input.down.Add(KeyCode.Escape);
	// A leading number is the frame count, each frame adding 0.02 s, so "50 w" walks for one
	// second; without one, even on an empty line, one frame runs.
	for (int i = words.Length > 0 && int.TryParse(words[0], out var frames) ? frames : 1; i > 0; i--)
		Engine.Frame();
	// Prefabs are outside Engine.objects, so the counts take in only live copies; HIT shows while
	// the flash alpha is above 0.1.
	Console.WriteLine($"t={Time.time:F2} player={health.transform.position} health={health.currentHealth}"
		+ $" hud={string.Join(" ", Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t?.enabled == true).Select(t => t.text))}"
		+ $" enemies={Engine.objects.Count(o => o.tag == "Enemy")} pickups={Engine.objects.Count(o => o.tag == "Pickup")}"
		+ (health.hitFlash.GetComponent<Image>().color.a > 0.1f ? " HIT" : "") + (health.gameOver.activeSelf ? " GAME OVER" : ""));
}

public static class GameScene
{
	public static GameObject Build()
	{
		// NewScene empties the object, coroutine and overlap lists and resets time to 0, so each
		// call starts a blank scene.
		Engine.NewScene();
		var types = Enum.GetValues<BulletsTypes>();
		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Collider>().radius = 1;
		player.AddComponent<AudioSource>();
		var movement = player.AddComponent<PlayerMovement>();
		(movement.WalkingSpeed, movement.RotationSpeed) = (1, 1);
		(movement.RigidBody, movement.Animator) = (player.AddComponent<Rigidbody>(), player.AddComponent<Animator>());
		// Drag 10 at a 0.02 s step scales velocity by 0.8 each frame.
		movement.RigidBody.drag = 10;
		// As a child at local (0, 5, -6), the camera follows and turns with the player through
		// Transform.position.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform;
		(camera.parent, camera.localPosition) = (player.transform, new Vector3(0, 5, -6));

		var shooting = player.AddComponent<PlayerShooting>();
		var bullets = shooting.PlayerBullets = player.AddComponent<PlayerBullets>();
		var spawning = shooting.BulletSpawningPosition = new GameObject("Bullet Spawning Position").transform;
		(spawning.parent, spawning.localPosition) = (player.transform, new Vector3(0, 1, 1));
		// Prefabs leave Engine.objects, so they get no frames or triggers until Object.Instantiate
		// copies them.
		var prefab = shooting.BulletPrefab = Engine.Prefab("Bullet");
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<Collider>().radius = 0.3f;
		var bullet = prefab.AddComponent<Bullet>();
		bullet.Speed = 10;
		bullet.BulletsTypesSprites = types.Select(t => new Bullet.BulletTypeSprite { BulletType = t, Sprite = new Sprite { name = t + " bullet" } }).ToArray();

		var health = player.AddComponent<PlayerHealth>();
		(health.startingHealth, health.gameOverSound) = (3, new AudioClip { name = "Game Over" });
		(health.hitFlash, health.gameOver) = (new GameObject("Hit Flash"), new GameObject("Game Over"));
		health.hitFlash.AddComponent<Image>().color = Color.clear;
		health.hitFlash.SetActive(false);
		health.gameOver.SetActive(false);

		var spawner = new GameObject("Pickups Spawner").AddComponent<PickupsSpawner>();
		(spawner.TimeBetweenSpawnings, spawner.MinX, spawner.MaxX, spawner.MinZ, spawner.MaxZ) = (2, -1, 1, -1, 3);
		var pickup = spawner.PickupPrefab = Engine.Prefab("Pickup");
		pickup.tag = "Pickup";
		pickup.AddComponent<SpriteRenderer>();
		pickup.AddComponent<Collider>();
		pickup.AddComponent<Pickup>().BulletsTypesSprites = types.Select(t => new Pickup.BulletTypeSprite { BulletType = t, Sprite = new Sprite { name = t + " pickup" } }).ToArray();
		pickup.AddComponent<LookAtCamera>();

		var enemies = new GameObject("Enemy Manager").AddComponent<EnemyManager>();
		// Each enemy name gets its own prefab and a hit clip named after it, such as "Dos hit".
		enemies.enemy = new[] { "Dos", "Hipster", "Cat Lady" }.Select(name =>
		{
			var enemy = Engine.Prefab(name);
			enemy.tag = "Enemy";
			enemy.AddComponent<Collider>().radius = 1;
			enemy.AddComponent<Rigidbody>();
			enemy.AddComponent<Animator>();
			enemy.AddComponent<NavMeshAgent>();
			enemy.AddComponent<AudioSource>().clip = new AudioClip { name = name + " hit" };
			enemy.AddComponent<EnemyHealth>();
			enemy.AddComponent<EnemyMovement>();
			enemy.AddComponent<EnemyAttack>();
			return enemy;
		}).ToArray();
		// Spawn points sit at x = -6, 0 and 6, z = 8, each facing the player, who is still at the
		// origin here.
		enemies.spawnPoints = new[] { -6, 0, 6 }.Select(x =>
		{
			var point = new GameObject("Spawn Point").transform;
			point.position = new Vector3(x, 0, 8);
			point.LookAt(player.transform);
			return point;
		}).ToArray();

		foreach (var type in types)
		{
			var selector = new GameObject(type + " Selector").AddComponent<BulletSelector>();
			(selector.PlayerBullets, selector.MyType) = (bullets, type);
			selector.gameObject.AddComponent<Text>().text = type.ToString();
			var count = new GameObject(type + " Count").AddComponent<BulletCountTxt>();
			(count.PlayerBullets, count.BulletsType, count.Text) = (bullets, type, count.gameObject.AddComponent<Text>());
		}
		var weapon = new GameObject("Weapon");
		weapon.transform.position = new Vector3(3, 0, 0);
		weapon.AddComponent<Collider>();
		weapon.AddComponent<Weapon>();
		new GameObject("Manager").AddComponent<Manager>();
		return player;
	}
}
