// The host's part that Unity would do: builds each scene by name, runs the frame loop with a plain physics step, reads input lines.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Host {
	public static string scene;
	static int frame;
	// Colliders touching after the last step, and whether the contact was solid.
	static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

	/// <summary>
	/// The first argument names the starting scene, MainMenu without one; lines run until input
	/// ends or a script quits.
	/// </summary>
	public static void Main(string[] args) {
		Load(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	/// <summary>
	/// Builds the named scene anew, and an unknown name leaves it empty; Time, Input.held and
	/// Physics2D.gravity keep their values.
	/// </summary>
	public static void Load(string name) {
		// Old objects leave the list without being destroyed, and clearing the old contacts keeps
		// the next step from sending exits for them.
		GameObject.scene.Clear();
		contacts.Clear();
		scene = name;
		frame = 0;
		if (name == "MainMenu") {
			Add<MainMenu>(new GameObject("MainMenu"));
		} else if (name == "Credits" || name == "Story" || name == "Control") {
			if (name == "Credits") {
				TeamCredits credits = Add<TeamCredits>(new GameObject("Credits"));
				credits.scrollSpeed = 0.01f;
				credits.textElements = new GUIText[3];
				for (int i = 0; i < 3; i++) {
					credits.textElements[i] = new GameObject("Line" + i).AddComponent<GUIText>();
					credits.textElements[i].transform.localPosition = new Vector3(0.5f, 0.5f - i * 0.1f, 0);
				}
			}
			Add<BackMenu>(new GameObject("Back"));
		} else if (name == "Quarto" || name == "Sala" || name == "Cozinha") {
			Stage();
		}
	}

	// One layout for every stage: ground on layer 8, drop-through platform tiles on layer 9.
	static void Stage() {
		// Centred at y -1 with height 1, so its top is -0.5 and a 1-high body lands with its
		// centre at y 0.
		Solid("Ground", 0, -1, 8).size = new Vector2(40, 1);
		Transform platforms = new GameObject("Platforms").transform;
		for (int i = 0; i < 5; i++) {
			// Tiles 0 to 2 sit at x -1, 0, 1 and y 2 (top 2.5, so a lander's centre is at 3), and
			// tiles 3 and 4 sit at x 0, 1 and y 4.5; the parent stays at the origin, so parenting
			// keeps these positions.
			Solid("Platform" + i, i < 3 ? i - 1 : i - 3, i < 3 ? 2 : 4.5f, 9).transform.parent = platforms;
		}

		GameObject player = new GameObject("Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Collider2D>();
		Animator animator = player.AddComponent<Animator>();
		PlaySounds sounds = Add<PlaySounds>(player);
		AnimatorControllerScript controller = Add<AnimatorControllerScript>(player);
		controller.groundCheck = new GameObject("GroundCheck").transform;
		controller.groundCheck.parent = player.transform;
		controller.groundCheck.localPosition = new Vector3(0, -0.5f, 0);
		controller.anim = animator;
		// Shift binds tighter than |, so this is 256 + 512 = 768, both layers; the second mask
		// holds platforms only.
		controller.whatIsGround = 1 << 8 | 1 << 9;
		controller.whatIsGroundD = 1 << 9;
		controller.maxSpeed = 5;
		controller.jumpForce = 4.5f;
		controller.gravity = 1;
		sounds.animatorController = controller;

		GameObject fuse = Solid("Fuse", 4, 0, 0).gameObject;
		fuse.GetComponent<Collider2D>().isTrigger = true;
		fuse.AddComponent<ColectFuse>().player = player.transform;
		// Solid and without a body, so Step lets the player land on it: its top is 0.5, which puts
		// the player's centre at y 1.
		StageClear exit = Solid("Exit", 8, 0, 0).gameObject.AddComponent<StageClear>();
		exit.fuse = fuse;
		exit.actualStage = scene;

		GameObject enemy = new GameObject("Enemy");
		enemy.transform.position = new Vector3(-8, 0, 0);
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<Collider2D>();
		// Step moves the body only through the object's first collider, so this trigger rides
		// along and only adds contacts.
		enemy.AddComponent<Collider2D>().isTrigger = true;
		enemy.AddComponent<Animator>();
		EnemyAnimatorController enemyController = Add<EnemyAnimatorController>(enemy);
		// Relies on Add having put an AudioSource on the enemy and filled the script's fields
		// first.
		enemyController.audio.clip = enemyController.clip;
		enemyController.boundLeft = new GameObject("BoundLeft").transform;
		enemyController.boundLeft.position = new Vector3(-12, 0, 0);
		enemyController.boundRight = new GameObject("BoundRight").transform;
		enemyController.boundRight.position = new Vector3(-4, 0, 0);
		enemyController.player = player.transform;
		enemyController.sightRadius = 4;
		enemyController.speed = 2;
		enemyController.gravity = 1;
		sounds.enemyController = enemyController;

		Add<Quit>(new GameObject("HUD"));
		CollisionManager manager = new GameObject("CollisionManager").AddComponent<CollisionManager>();
		manager.tCol = platforms;
		manager.groundCheck = controller.groundCheck;
	}

	/// <summary>
	/// A 1 by 1 collider with no body: Step never moves it, and it lands bodies on itself unless it
	/// is a trigger.
	/// </summary>
	static Collider2D Solid(string name, float x, float y, int layer) {
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, 0);
		gameObject.layer = layer;
		return gameObject.AddComponent<Collider2D>();
	}

	// Adds a script with an AudioSource, and a blank texture, clip or skin named after each such field, as the inspector would hold.
	static T Add<T>(GameObject gameObject) where T : MonoBehaviour, new() {
		if (!gameObject.GetComponent<AudioSource>()) {
			gameObject.AddComponent<AudioSource>();
		}
		T script = gameObject.AddComponent<T>();
		// GetFields without flags gives public fields only; Texture matches its subclasses, while
		// AudioClip and GUISkin must match exactly.
		foreach (FieldInfo field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(AudioClip) || field.FieldType == typeof(GUISkin) || typeof(Texture).IsAssignableFrom(field.FieldType)) {
				UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				// A played clip prints as sound plus this name, for example sound btnMenu.
				placeholder.name = field.Name;
				field.SetValue(script, placeholder);
			}
		}
		return script;
	}

	// Runs one input line: its tokens set the input, then it runs one frame, or N with *N.
	public static void Run(string line) {
		string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int times = 1, count;
		bool show = false;
		// Reset for each line; Input.held persists until a token with a leading minus releases the
		// key.
		Input.horizontal = 0;
		Input.down.Clear();
		Input.up.Clear();
		GUI.click = null;
		for (int i = 0; i < tokens.Length; i++) {
			string token = tokens[i];
			string key = token.TrimStart('-');
			if (token == "left" || token == "right") {
				Input.horizontal = token == "left" ? -1 : 1;
			} else if (token == "click" && i + 2 < tokens.Length) {
				GUI.click = new Vector2(float.Parse(tokens[++i]), float.Parse(tokens[++i]));
				// Counts as a left release, so GetMouseButtonUp(0) sees it in each frame of the
				// line.
				Input.up.Add(KeyCode.Mouse0);
			} else if (token == "show") {
				show = true;
			} else if (token.StartsWith("*") && int.TryParse(token.Substring(1), out count)) {
				times = count;
			} else if (Enum.IsDefined(typeof(KeyCode), key)) {
				KeyCode code = Enum.Parse<KeyCode>(key);
				if (token.StartsWith("-")) {
					Input.up.Add(code);
					Input.held.Remove(code);
				} else {
					Input.down.Add(code);
					Input.held.Add(code);
				}
			} else {
				Console.WriteLine("unknown " + token);
			}
		}
		for (int i = 0; i < times && !Application.quitting; i++) {
			Frame();
		}
		if (show) {
			Show();
		}
	}

	/// <summary>
	/// Order: Start on frame 1 only, then FixedUpdate and physics unless paused, then Update,
	/// LateUpdate and OnGUI, and last any requested scene change.
	/// </summary>
	static void Frame() {
		frame++;
		// Each frame is 0.02 s; at time scale 0 time stands still and physics is skipped, but
		// Update and OnGUI still run.
		Time.deltaTime = 0.02f * Time.timeScale;
		Time.time += Time.deltaTime;
		if (frame == 1) {
			SendAll("Start");
		}
		if (Time.timeScale > 0) {
			SendAll("FixedUpdate");
			Step();
		}
		SendAll("Update");
		SendAll("LateUpdate");
		SendAll("OnGUI");
		// Loaded after OnGUI, so every script finishes the frame in the old scene; the request is
		// cleared first so the next frame does not load it again.
		if (Application.levelToLoad != null) {
			string name = Application.levelToLoad;
			Application.levelToLoad = null;
			Load(name);
		}
	}

	static void SendAll(string message) {
		foreach (GameObject gameObject in GameObject.scene) {
			Send(gameObject, message, null);
		}
	}

	// Calls the private message method on each live script of the object.
	static void Send(GameObject gameObject, string message, object argument) {
		foreach (Component component in gameObject.components) {
			// Public or not; overloads of the name make GetMethod throw, and a parameter count
			// other than the argument's makes Invoke throw.
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			// Skips components that are not scripts and scripts marked destroyed, which include
			// all components of a destroyed object.
			if (component is MonoBehaviour && component && method != null) {
				method.Invoke(component, argument == null ? null : new object[] { argument });
			}
		}
	}

	// Moves the bodies, lands them on solid colliders without a body, then sends the contacts that begin or end.
	static void Step() {
		List<Collider2D> colliders = new List<Collider2D>();
		foreach (GameObject gameObject in GameObject.scene) {
			foreach (Component component in gameObject.components) {
				if (component is Collider2D && component) {
					colliders.Add((Collider2D)component);
				}
			}
		}
		foreach (Collider2D collider in colliders) {
			Rigidbody2D body = collider.rigidbody2D;
			// Only the first collider of a body's object drives it, so each body moves once per
			// step.
			if (!body || collider != collider.collider2D) {
				continue;
			}
			Transform transform = collider.transform;
			// Taken before the move, so a body lands only on a top at or below its old bottom; one
			// rising from below passes through.
			float bottom = transform.position.y - collider.size.y / 2;
			// From rest with the default gravity, vy becomes -9.81 × 0.02 ≈ -0.196, and the body
			// then drops about 0.004.
			body.velocity += Physics2D.gravity * 0.02f;
			transform.position += (Vector3)(body.velocity * 0.02f);
			foreach (Collider2D ground in colliders) {
				float top = ground.transform.position.y + ground.size.y / 2;
				if (!collider.isTrigger && !ground.isTrigger && !ground.rigidbody2D && Touch(collider, ground) && bottom >= top) {
					// Zeroes only the vertical velocity; if several grounds match, the last in
					// scene order wins.
					transform.position = new Vector3(transform.position.x, top + collider.size.y / 2, 0);
					body.velocity = new Vector2(body.velocity.x, 0);
				}
			}
		}

		// Keys keep scene order, earlier collider first, so a pair gets the same key each step;
		// true means neither collider is a trigger.
		Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();
		for (int i = 0; i < colliders.Count; i++) {
			for (int j = i + 1; j < colliders.Count; j++) {
				Collider2D a = colliders[i], b = colliders[j];
				if (a.gameObject != b.gameObject && (a.rigidbody2D || b.rigidbody2D) && Touch(a, b)) {
					touching[(a, b)] = !a.isTrigger && !b.isTrigger;
				}
			}
		}
		foreach (KeyValuePair<(Collider2D, Collider2D), bool> contact in touching) {
			Collider2D a = contact.Key.Item1, b = contact.Key.Item2;
			bool solid;
			if (!contacts.TryGetValue(contact.Key, out solid)) {
				if (contact.Value) {
					Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				} else {
					Send(a.gameObject, "OnTriggerEnter2D", b);
					Send(b.gameObject, "OnTriggerEnter2D", a);
				}
			} else if (solid && !contact.Value) {
				Exit(a, b);
			}
		}
		foreach (KeyValuePair<(Collider2D, Collider2D), bool> contact in contacts) {
			// Solid pairs that stopped touching get exits; trigger pairs end silently.
			if (contact.Value && !touching.ContainsKey(contact.Key)) {
				Exit(contact.Key.Item1, contact.Key.Item2);
			}
		}
		contacts = touching;
	}

	static void Exit(Collider2D a, Collider2D b) {
		// No gameObject is set, so receivers cannot tell what they left.
		Send(a.gameObject, "OnCollisionExit2D", new Collision2D());
		Send(b.gameObject, "OnCollisionExit2D", new Collision2D());
	}

	static bool Touch(Collider2D a, Collider2D b) {
		// Boxes touch when they overlap or share an edge: a 1-high body at y 0 on ground at y -1
		// gives 1 - 0.5 - 0.5 = 0, so a resting contact stays.
		Vector2 gap = a.Gap(b.transform.position, b.size * 0.5f);
		return gap.x == 0 && gap.y == 0;
	}

	static void Show() {
		Console.WriteLine("frame " + frame + " " + scene + " timeScale " + Time.timeScale);
		foreach (GameObject gameObject in GameObject.scene) {
			if (!gameObject) {
				continue;
			}
			Vector3 position = gameObject.transform.position;
			string line = string.Format("{0} ({1:F2}, {2:F2}) {3}", gameObject.name, position.x, position.y, gameObject.transform.localScale.x);
			foreach (Component component in gameObject.components) {
				if (component is Rigidbody2D) {
					Vector2 velocity = ((Rigidbody2D)component).velocity;
					line += string.Format(" v({0:F2}, {1:F2})", velocity.x, velocity.y);
				}
				if (component is Collider2D && ((Collider2D)component).isTrigger) {
					line += " trigger";
				}
				if (component is Animator) {
					foreach (KeyValuePair<string, object> parameter in ((Animator)component).parameters) {
						line += " " + parameter.Key + "=" + parameter.Value;
					}
				}
			}
			Console.WriteLine(line);
		}
	}
}
