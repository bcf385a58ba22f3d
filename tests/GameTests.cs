// The jobs of the game, played through the example's setup as its start plays them.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// Setup followed by one frame with space leaves the title for the game scene, so the returned
	/// player starts at the origin.
	/// </summary>
	static GameObject Game() {
		Program.Setup();
		Program.Play("1 space");
		return GameObject.FindWithTag("Player");
	}

	/// <summary>
	/// Matches by prefix, so "Meh_1" also finds clones named "Meh_1(Clone)".
	/// </summary>
	static GameObject[] Named(string prefix) => Object.scene.Where(o => o.name.StartsWith(prefix)).ToArray();

	/// <summary>
	/// Only x and y are compared, since the game stays on the z = 0 plane.
	/// </summary>
	static void Near(float x, float y, Vector3 v, double tolerance = 0.001) {
		Assert.Equal(x, v.x, tolerance);
		Assert.Equal(y, v.y, tolerance);
	}

	[Fact]
	public void TitleLoadsTheGameAndEscapeQuits() {
		Program.Setup();
		Program.Play("3");
		Assert.Equal(new[] { "Title" }, Object.scene.Select(o => o.name));
		Program.Play("1 space");
		Assert.Equal(new[] { "Player", "Enemy", "Civ" }, Object.scene.Select(o => o.name));
		Assert.False(Application.quitting);
		Program.Play("1 escape");
		Assert.True(Application.quitting);
		Program.Setup();
		Program.Play("1 escape");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void KeysMoveThePlayer() {
		var player = Game();
		Program.Play("10 d");
		Near(1, 0, player.transform.position);
		Program.Play("10 w");
		Near(1, 1, player.transform.position);
		Program.Play("20 a");
		Near(-1, 1, player.transform.position);
		Program.Play("5 s");
		Near(-1, 0.5f, player.transform.position);
	}

	[Fact]
	public void PlayerFacesTheMouse() {
		var player = Game();
		Program.Play("10 d");
		Program.Play("1 640,540");
		Near(0.6f, 0.8f, player.transform.up);
	}

	[Fact]
	public void SwingMakesOneWeaponThatFollowsAndGoes() {
		var player = Game();
		Object.Instantiate(Resources.Load("Spotlight"));
		Program.Play("1 mouse0 400,600");
		var weapon = Assert.Single(Named("Weapon_"));
		Assert.Contains(weapon.name, new[] { "Weapon_1(Clone)", "Weapon_2(Clone)", "Weapon_3(Clone)" });
		Near(0, 1, weapon.transform.position);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Spotlight"));
		Assert.Equal(0, player.GetComponent<CharacterState>().damage_current);
		Program.Play("10 mouse0 w");
		Assert.Same(weapon, Assert.Single(Named("Weapon_")));
		Near(0, 2, weapon.transform.position);
		Program.Play("17 mouse0");
		Assert.Single(Named("Weapon_"));
		Program.Play("5 mouse0");
		Assert.Empty(Named("Weapon_"));
		Program.Play("25 mouse0");
		Assert.Empty(Named("Weapon_"));
		Program.Play("3 mouse0");
		Assert.Single(Named("Weapon_"));
	}

	[Fact]
	public void WeaponPushesTheEnemyAwayFromItsTarget() {
		Game();
		var enemy = GameObject.FindWithTag("Enemy");
		enemy.transform.position = new Vector3(1.5f, 0, 0);
		Program.Play("1 mouse0 700,300");
		Program.Play("1");
		Near(2.4f, 0, enemy.transform.position);
		Program.Play("1");
		Near(2.35f, 0, enemy.transform.position);
	}

	[Fact]
	public void WeaponMakesTheCivilianReactOncePerPhase() {
		Game();
		var civ = GameObject.FindWithTag("Civ");
		civ.transform.position = new Vector3(-1.2f, 0, 0);
		Program.Play("1 mouse0 100,300");
		Program.Play("1");
		var meh = Assert.Single(Named("Meh_1(Clone)"));
		Near(civ.transform.position.x, civ.transform.position.y + 1, meh.transform.position, 0.02);
		civ.transform.position = new Vector3(-3, 0, 0);
		Program.Play("1");
		civ.transform.position = new Vector3(-1.2f, 0, 0);
		Program.Play("1");
		Assert.Single(Named("Meh_1"));
		Program.Play("14");
		Assert.Single(Named("Meh_1"));
		Program.Play("6");
		Assert.Empty(Named("Meh_1"));
	}

	[Fact]
	public void EnemyChasesWithAHalfSecondRestEveryTwoSeconds() {
		Game();
		var enemy = GameObject.FindWithTag("Enemy");
		Program.Play("1");
		Near(3.96f, 2.97f, enemy.transform.position);
		Near(-0.8f, -0.6f, enemy.transform.up);
		int still = 0;
		for (int i = 0; i < 119; i++) {
			var before = enemy.transform.position;
			Program.Play("1");
			var step = enemy.transform.position - before;
			var length = System.Math.Sqrt(step.x * step.x + step.y * step.y);
			if (length < 1e-4) still++;
			else Assert.Equal(0.05, length, 0.001);
		}
		Assert.InRange(still, 29, 31);
	}

	[Fact]
	public void EnemyHurtsOnlyAfterASwingAndAtMostEachHalfSecond() {
		var state = Game().GetComponent<CharacterState>();
		var enemy = GameObject.FindWithTag("Enemy");
		enemy.GetComponent<AI_Enemy>().movement_rate = 0;
		enemy.transform.position = new Vector3(0, -0.5f, 0);
		Program.Play("1 400,600");
		Assert.Equal(10, state.damage_current);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Spotlight"));
		Program.Play("1 mouse0");
		Program.Play("35");
		Assert.Equal(1, state.damage_current);
		Assert.Single(GameObject.FindGameObjectsWithTag("Spotlight"));
		Program.Play("30");
		Assert.Equal(2, state.damage_current);
		Program.Play("300");
		Assert.Equal(10, state.damage_current);
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Spotlight").Length);
	}

	[Fact]
	public void CivilianWalksASquareFacingUp() {
		Game();
		var civ = GameObject.FindWithTag("Civ");
		foreach (var (x, y) in new[] { (-3f, -1.4f), (-2.4f, -1.4f), (-2.4f, -2f), (-3f, -2f) }) {
			Program.Play("60");
			Near(x, y, civ.transform.position, 0.011);
			Near(0, 1, civ.transform.up);
		}
	}
}
