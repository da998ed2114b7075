// The scenes, built as Unity's saved scenes would hold them (the scene files are not in the project):
// the objects each scene holds, with the values an inspector would hold. Sounds are blank clips.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		// Engine.Load looks these names up ignoring case, so any casing of a name finds its
		// builder; a name that is not registered throws there.
		Engine.Register("Loader", LoaderScene);
		Engine.Register("Menu", MenuScene);
		Engine.Register("credits", CreditsScene);
		Engine.Register("Howto", HowtoScene);
		Engine.Register("Game", GameScene);
		Engine.Register("End", EndScene);
	}

	static void LoaderScene()
	{
		new GameObject("Loader").AddComponent<Loader>();
		new GameObject("MusicManager").AddComponent<MusicManager>();
	}

	static void MenuScene()
	{
		Menu menu = Scripted<Menu>("Menu");
		// Positions are viewport units: on the default 1920×1080 screen, Play at 0.5, 0.8 sits at
		// pixel 960, 864, and its hit box is 12 pixels a side for each character and 25 up and
		// down.
		menu.play = Label("play", "Play", 0.5f, 0.8f);
		menu.credits = Label("credits", "Credits", 0.5f, 0.7f);
		menu.howto = Label("howto", "How to play", 0.5f, 0.6f);
		menu.volume = Label("volume", "Volume On", 0.5f, 0.5f);
		// VolumeText goes on the same object as the volume label, so it can reach that label's
		// GUIText.
		menu.volume.gameObject.AddComponent<VolumeText>();
		menu.quit = Label("quit", "Quit", 0.5f, 0.4f);
		menu.buttonSound = Clip("button");
	}

	static void CreditsScene()
	{
		Label("text", "Credits: the space shooter team", 0.5f, 0.6f);
		Scripted<Credits_menu>("Credits_menu").return_menu = Label("return", "Return", 0.5f, 0.2f);
	}

	static void HowtoScene()
	{
		Label("text", "Hold a finger to steer and fire", 0.5f, 0.6f);
		Scripted<Howto_Menu>("Howto_Menu").gui_return = Label("return", "Return", 0.5f, 0.2f);
	}

	static void GameScene()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 1;
		camera.AddComponent<CameraSetup>();
		Label("gui_score", "0", 0.1f, 0.9f).gameObject.AddComponent<Score>();
		GameNav nav = Nav();
		Player(nav);
		ParticleEffectHelper effects = Scripted<ParticleEffectHelper>("ParticleEffectHelper");
		effects.particleEffectAsteroid = Particles("AsteroidExplosion");
		effects.particleEffectEnemyShip = Particles("ShipExplosion");
		effects.particleEffectPlayer = Particles("PlayerExplosion");
		effects.explosionSound = Clip("explosion");
		Spawner(camera);
	}

	static void Player(GameNav nav)
	{
		// A radius of 0.5 gives the player's circle a reach of 0.7 against a bullet (0.5 + 0.2)
		// and 1 against a monster.
		GameObject player = Body(new GameObject("Player"), 0.5f);
		player.transform.position = new Vector3(-7, 0);
		player.AddComponent<PlayerControls>();
		Weapon weapon = player.AddComponent<Weapon>();
		// Prefabs stay out of Engine.objects, so this bullet neither updates nor collides until
		// Instantiate copies it into the scene as "Bullet(Clone)".
		weapon.bullet = Body(Engine.Prefab("Bullet"), 0.2f);
		weapon.bullet.AddComponent<Bullet>();
		weapon.bulletSound = Clip("shot");
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.title = Label("title", "Game Over", 0.5f, 0.6f);
		// PlayerHealth and GameNav hold the same two label objects, so whatever either one does to
		// those labels, the other sees.
		health.retry = nav.retry;
		health.menu = nav.menu;
	}

	static void Spawner(GameObject camera)
	{
		EnemySpawner spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
		spawner.transform.position = new Vector3(10.5f, 0);
		spawner.Camera = camera;
		spawner.level = Label("level", "", 0.5f, 0.95f);
		spawner.timeleft = Label("timeleft", "", 0.5f, 0.9f);
		spawner.pause = Label("pause", "Pause", 0.9f, 0.9f);
		spawner.unpause = Label("unpause", "Resume", 0.9f, 0.8f);
		GameObject enemyBullet = Body(Engine.Prefab("EnemyBullet"), 0.2f);
		// The tag is set on the prefab so that every clone carries it, since Copy copies the tag.
		enemyBullet.tag = "Enemy";
		enemyBullet.AddComponent<Bullet>().speed = -500;
		AudioClip hit = Clip("hit");
		Asteroid asteroid = Monster<Asteroid>("Asteroid");
		asteroid.hitSound = hit;
		SuicideShip suicideShip = Monster<SuicideShip>("SuicideShip");
		suicideShip.hitSound = hit;
		EnemyShip enemyShip = Monster<EnemyShip>("EnemyShip");
		enemyShip.hitSound = hit;
		enemyShip.bulletSound = Clip("enemy shot");
		enemyShip.enemyBullet = enemyBullet;
		AllyShip allyShip = Monster<AllyShip>("AllyShip");
		allyShip.hitSound = hit;
		allyShip.bulletSound = Clip("ally shot");
		Bonus bonus = Monster<Bonus>("Bonus");
		bonus.hitSound = hit;
		// The order matters: the tests pick monsters by index, and phase k is expected to spawn
		// the first k of them.
		spawner.Monsters = new[] { asteroid.gameObject, suicideShip.gameObject, enemyShip.gameObject, allyShip.gameObject, bonus.gameObject };
	}

	static void EndScene()
	{
		Label("best", "", 0.5f, 0.6f).gameObject.AddComponent<Highscore>();
		Nav();
	}

	static GameNav Nav()
	{
		GameNav nav = Scripted<GameNav>("GameNav");
		nav.retry = Label("retry", "Retry", 0.4f, 0.4f);
		nav.menu = Label("menu", "Menu", 0.6f, 0.4f);
		nav.buttonSound = Clip("button");
		return nav;
	}

	/// <summary>
	/// The AudioSource is added first, so the script's audio property finds one as soon as it
	/// wakes.
	/// </summary>
	static T Scripted<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject o = new GameObject(name);
		o.AddComponent<AudioSource>();
		return o.AddComponent<T>();
	}

	static T Monster<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject o = Body(Engine.Prefab(name), 0.5f);
		o.tag = "Enemy";
		return o.AddComponent<T>();
	}

	/// <summary>
	/// The Rigidbody2D lets Engine.Move move the object and lets Overlap pair it with any circle,
	/// and Host.Show prints the object as a body.
	/// </summary>
	static GameObject Body(GameObject o, float radius)
	{
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<CircleCollider2D>().radius = radius;
		o.AddComponent<AudioSource>();
		return o;
	}

	static GUIText Label(string name, string text, float x, float y)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y);
		GUIText label = o.AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The particle prefab gets a Renderer as well, for scripts that read its renderer.
	/// </summary>
	static ParticleSystem Particles(string name)
	{
		GameObject o = Engine.Prefab(name);
		o.AddComponent<Renderer>();
		return o.AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// The clip carries only a name, which Host.Show prints under "sounds" when a source plays it.
	/// </summary>
	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}
}
