/*
 * Drives the game through Host by feeding typed frames, then checks the load from title to round,
 * the tutorial pages, quitting, each creature's setup, walking and the guessing ending. Each test
 * loads its own scene, because engine state is static and shared. Round loads scene 1, sends a
 * Start frame and returns the single object carrying a ViewFind, which the tests take as the
 * chosen creature.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine state is static.
public class GameTests {
	// Tags that get fear, hunger, attraction and poison markers, for each creature model.
	static readonly Dictionary<string, string> lists = new Dictionary<string, string> {
		["Dog"] = "snake|rabbit pizza|person dog frisbee|chocolate",
		["Ant"] = "|chocolate fruit pizza bread|anthill|",
		["Rabbit"] = "snake person dog|vegetable|rabbit|",
		["Snake"] = "dog person|rabbit||",
		["Human"] = "snake|pizza fruit bread chocolate|dog rabbit person|",
	};

	/// <summary>
	/// Returns only the second, empty frame's GUI output, since each Frame clears GUI.drawn; that
	/// shows the screen left by the typed line with no button held.
	/// </summary>
	static string Drawn (string line) {
		Host.Frame(line);
		Host.Frame("");
		return string.Join(" ", GUI.drawn);
	}

	/// <summary>
	/// Sorted formatted positions let two groups be compared by place to two decimals, ignoring
	/// order.
	/// </summary>
	static IEnumerable<string> Places (IEnumerable<GameObject> objects) {
		return objects.Select(g => g.transform.position.ToString()).OrderBy(p => p);
	}

	static GameObject Round () {
		Host.Load(1);
		Host.Frame("Start");
		return GameObject.all.Single(g => g.GetComponent<ViewFind>() != null);
	}

	[Fact]
	public void AnyKeyLoadsTheRoundAndKeepsCircle () {
		Host.Load(0);
		// An empty line sets Input.anyKeyDown false, so scene 0 stays; any typed word moves on,
		// and Circle survives only if it was kept, since Load drops every other object.
		Host.Frame("");
		Assert.Equal(0, Host.scene);
		Host.Frame("x");
		Assert.Equal(1, Host.scene);
		Assert.Contains(GameObject.all, g => g.name == "Circle");
	}

	[Fact]
	public void TutorialPagesShowWithBack () {
		Host.Load(1);
		foreach (var page in new[] {"Concept", "Direction"}) {
			string drawn = Drawn(page == "Concept" ? page : "Directions");
			Assert.Contains("{" + page + "Page} <Back>", drawn);
			Assert.DoesNotContain("<Start>", drawn);
			Assert.Contains("<Start>", Drawn("Back"));
		}
	}

	[Fact]
	public void ExitQuits () {
		Host.Load(1);
		Host.Frame("Exit");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void EachCreatureGetsItsMarkersModelAndEye () {
		var seen = new HashSet<string>();
		// The creature can differ between rounds, so rounds repeat, at most 300 times, until all
		// five models have appeared.
		for (int round = 0; round < 300 && seen.Count < 5; round++) {
			GameObject model = Round();
			string[] tags = lists[model.name.Replace("(Clone)", "")].Split('|');
			seen.Add(model.name);
			for (int i = 0; i < 4; i++) {
				var marker = new[] {"Fear", "Hunger", "Attraction", "Poison"}[i] + "(Clone)";
				var tagged = tags[i].Split(' ').SelectMany(GameObject.FindGameObjectsWithTag);
				Assert.Equal(Places(tagged), Places(GameObject.all.Where(g => g.name == marker)));
			}
			Assert.Equal(Host.player.GetComponent<Movement>().startPoint.transform.position, model.transform.position);
			Assert.Same(Host.player.transform, model.transform.parent);
			GameObject eye = model.GetComponent<ViewFind>().viewPoint;
			Assert.Same(model.transform, eye.transform.parent);
			Assert.Equal(eye.transform.position, Host.player.transform.position);
		}
		Assert.Equal(5, seen.Count);
	}

	[Fact]
	public void WalkingMovesAndTurnsThePlayerWithItsModel () {
		Transform model = Round().transform, player = Host.player.transform;
		Vector3 start = player.position, modelStart = model.position;
		Host.Frame("Horizontal=-1");
		Host.Frame("Vertical=1");
		// A step of 0.2 along a -2 degree heading gives x = 0.2 × sin(-2°) ≈ -0.007, shown as
		// -0.01, and z ≈ 0.1999, shown as 0.20.
		Assert.Equal(-2f, model.rotation.yaw);
		Assert.Equal("(-0.01, 0.00, 0.20)", (player.position - start).ToString());
		Assert.Equal("(-0.01, 0.00, 0.20)", (model.position - modelStart).ToString());
	}

	[Fact]
	public void GuessingRightEndsTheRoundAndRestartLoadsTheTitle () {
		string right = Round().name.Replace("(Clone)", "");
		string drawn = Drawn("trigger");
		Assert.Contains("[Who are you?]", drawn);
		Assert.Contains("<Ant> <Rabbit> <Human> <Snake> <Dog>", drawn);
		Assert.Contains("[Hmm, I don't think so] <Exit>", Drawn(right == "Dog" ? "Ant" : "Dog"));
		Host.Frame("trigger");
		Host.Frame("trigger");
		Host.Frame("Horizontal=1");
		Assert.Equal(2f, Host.player.transform.rotation.yaw);
		Drawn("trigger");
		Assert.Equal("[I believe you're correct] <Exit> <Restart?>", Drawn(right));
		Host.Frame("Restart?");
		Assert.Equal(0, Host.scene);
	}
}
