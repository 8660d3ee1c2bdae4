/*
 * Drives whole scenes through Host with scripted input lines, then checks either the lines the
 * stubs print (load, quit, sound, destroy) or the transforms, bodies and animators it finds by
 * object name. Each test begins with Play, which sends console output to a fresh writer, resets
 * the static state that Host.Load leaves alone and loads the scene. Run then feeds more lines and
 * returns all output so far. Because the output builds up, a check can cut off an earlier length
 * to see only the new lines. Several tests call Play again to start over within the same test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	StringWriter output;

	// Loads a scene through the example's host as a fresh run would, then feeds it input lines.
	string Play(string scene, params string[] lines) {
		output = new StringWriter();
		Console.SetOut(output);
		// Resets static state that a previous test may have changed and Load leaves alone: the
		// time scale, quitting, held keys and the fuse flag.
		Time.timeScale = 1;
		Application.quitting = false;
		Input.held.Clear();
		AnimatorControllerScript.collectedFuse = false;
		Host.Load(scene);
		return Run(lines);
	}

	/// <summary>
	/// Returns all output since Play, not only the output of these lines.
	/// </summary>
	string Run(params string[] lines) {
		foreach (string line in lines) {
			Host.Run(line);
		}
		return output.ToString();
	}

	/// <summary>
	/// Gives the first object with that name, destroyed or not; a missing name throws.
	/// </summary>
	static Transform Find(string name) {
		return GameObject.scene.Find(gameObject => gameObject.name == name).transform;
	}

	static int Count(string text, string line) {
		return Array.FindAll(text.Split('\n'), each => each == line).Length;
	}

	[Fact]
	public void MainMenuButtonsLoadTheirScenes() {
		string[] results = { "load Quarto", "load Credits", "load Story", "load Control", "quit" };
		for (int i = 0; i < results.Length; i++) {
			// The buttons at x 700 stand 80 apart from y 330: 330, 410, 490, 570 and 650, one for
			// each result.
			string text = Play("MainMenu", "click 700 " + (330 + i * 80));
			Assert.Contains(results[i], text);
			Assert.Contains("sound btnMenu", text);
		}
		// A click at x 300 hits no button, so five frames print nothing.
		Assert.Equal("", Play("MainMenu", "click 300 330", "*5"));
	}

	[Fact]
	public void BackButtonReturnsToMainMenu() {
		foreach (string scene in new[] { "Credits", "Story", "Control" }) {
			Assert.Contains("load MainMenu", Play(scene, "*3", "click 20 20"));
			Assert.Equal("MainMenu", Host.scene);
		}
	}

	[Fact]
	public void CreditsScrollPauseAndReverse() {
		Play("Credits", "*199");
		Transform line = Find("Line0");
		Assert.Equal(0.5f, line.position.y);
		Run("*10");
		float top = line.position.y;
		Assert.True(top > 0.55f);
		Run("-Mouse1", "*10");
		Assert.Equal(top, line.position.y);
		Run("click 500 500", "*10");
		Assert.True(line.position.y < top - 0.1f);
	}

	[Fact]
	public void PauseHudStopsResumesAndLeaves() {
		// Escape after five running frames pauses; with time scale 0 physics is skipped, so the
		// player keeps its x.
		Play("Quarto", "right *5", "Escape");
		Transform player = Find("Player");
		float x = player.position.x;
		Run("right *10");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(x, player.position.x);
		Run("Escape", "right *10");
		Assert.Equal(1, Time.timeScale);
		Assert.True(player.position.x > x);
		Assert.Contains("load MainMenu", Run("Escape", "click 470 310"));
		Assert.Equal(1, Time.timeScale);
		Run("click 700 330", "right *10");
		Assert.True(Find("Player").position.x > 0.5f);
		Assert.Contains("quit", Play("Quarto", "Escape", "click 470 370"));
	}

	[Fact]
	public void PlayerRunsFlipsJumpsAndAttacks() {
		Play("Quarto", "right *10");
		Transform player = Find("Player");
		Rigidbody2D body = player.rigidbody2D;
		Animator anim = player.GetComponent<Animator>();
		// 5 is the maxSpeed that Stage sets.
		Assert.Equal(5, body.velocity.x);
		Assert.Equal(1f, anim.parameters["speed"]);
		Run("left");
		Assert.Equal(-5, body.velocity.x);
		Assert.Equal(-1, player.localScale.x);
		Run("left *5");
		Assert.Equal(-1, player.localScale.x);
		Run("right");
		Assert.Equal(1, player.localScale.x);
		Run("Space");
		Assert.True(body.velocity.y > 8);
		Run("*10");
		float rising = body.velocity.y;
		Run("Space");
		Assert.True(body.velocity.y < rising);
		Run("*80", "J");
		Assert.True(anim.GetBool("Attack"));
		Run("-J");
		Assert.False(anim.GetBool("Attack"));
		Run("Mouse0");
		Assert.True(anim.GetBool("Attack"));
		Run("-Mouse0");
		Assert.False(anim.GetBool("Attack"));
	}

	[Fact]
	public void PlatformsLandOpenAboveAndDropThrough() {
		Play("Quarto", "Space", "*80");
		Transform player = Find("Player");
		// Platform tops are at 2.5, so a 1-high player rests at 3; after dropping, it rests on the
		// ground's top of -0.5 at 0.
		Assert.Equal(3, player.position.y);
		Assert.True(Find("Platform3").collider2D.isTrigger);
		Assert.False(Find("Platform1").collider2D.isTrigger);
		Run("DownArrow", "*60");
		Assert.Equal(0, player.position.y);
		Assert.False(player.collider2D.isTrigger);
	}

	[Fact]
	public void FuseIsCollected() {
		Assert.Contains("destroy Fuse", Play("Quarto", "right *40"));
		Assert.True(AnimatorControllerScript.collectedFuse);
	}

	[Fact]
	public void ExitOpensOnlyWithoutTheFuse() {
		string text = Play("Quarto", "right Space", "right *86");
		// Standing on the Exit block, whose top is 0.5.
		Assert.Equal(1, Find("Player").position.y);
		Assert.DoesNotContain("load", text);
		Assert.Contains("load Sala", Run("left *60", "right *60"));
		Assert.Contains("load Cozinha", Run("right *90"));
		Assert.Contains("load Credits", Run("right *90"));
		Assert.Equal("Credits", Host.scene);
		// Each stage's two scripts add 1 to the default gravity once, not per script or per load.
		Assert.Equal(-10.81f, Physics2D.gravity.y, 3);
	}

	[Fact]
	public void EnemyChasesWithinBoundsAndIsMet() {
		string text = Play("Quarto", "left *130", "*200");
		Transform enemy = Find("Enemy");
		// Stage sets the enemy's bounds at x -12 and -4.
		Assert.InRange(enemy.position.x, -12, -11);
		Assert.Contains("hit", text);
		Assert.True(enemy.GetComponent<Animator>().GetBool("Attack"));
		text = Play("Quarto", "J", "left *70");
		Assert.Contains("destroy Enemy", text);
		Assert.Equal(1, Count(text, "sound enemyDie"));
		// Substring drops the earlier output, leaving only what the five new frames print.
		Assert.DoesNotContain("sound clip", Run("*5").Substring(text.Length));
	}

	[Fact]
	public void SoundsPlayOnJumpAndAttackStart() {
		string text = Play("Quarto", "Space", "*10", "Space", "Mouse0", "*5");
		Assert.Equal(1, Count(text, "sound jumping"));
		Assert.Equal(1, Count(text, "sound attacking"));
	}
}
