/*
 * Drives the mission scene, which is scene 3. Each test sets the static mission number through
 * load, moves game time on with run's "wait" commands or with until, and then checks the manager's
 * panels, the static counters, and the soldiers' status, place and animation. The helper soldier
 * finds a mission's first soldier by name. The helpers distance and facing measure where objects
 * stand and which way they look. play's constructor resets the statics before each test, so load's
 * mission number is the only setting a test carries in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class missions : play
{
	static MISSITIONMANAGER load(int mission)
	{
		// The number is set before LoadLevel so the newly built scene sees the chosen mission. The
		// manager returned belongs to that new scene.
		MISSITIONMANAGER.missionnumber = mission;
		Application.LoadLevel(3);
		return find<MISSITIONMANAGER>("MISSITIONMANAGER");
	}

	static NWEEMENYAI soldier(int mission)
	{
		// The name is "enemy", then the mission, then "0". For example, mission 6 gives "enemy60".
		return find<NWEEMENYAI>("enemy" + mission + "0");
	}

	static float distance(Component a, GameObject b)
	{
		return Vector3.Distance(a.transform.position, b.transform.position);
	}

	// How straight c looks at target: 1 when it looks right at it.
	static float facing(Component c, GameObject target)
	{
		// Rotating the forward axis (0,0,1) gives the direction the object looks along.
		var look = c.transform.rotation * new Vector3(0, 0, 1);
		var toward = target.transform.position - c.transform.position;
		// When look has unit length, the dot product divided by the distance is the cosine of the
		// angle: 1 dead ahead, 0 at a right angle, -1 behind.
		return System.Numerics.Vector3.Dot(look, toward) / distance(c, target);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	[InlineData(7)]
	[InlineData(8)]
	[InlineData(9)]
	public void each_mission_places_the_player_and_keeps_only_its_own_group(int mission)
	{
		var manager = load(mission);
		// Index g holds the group of mission g+1.
		var groups = new[] { manager.enemieslevel1, manager.enemieslevel2, manager.enemieslevel3, manager.enemieslevel4,
			manager.enemieslevel5, manager.enemieslevel6, manager.enemieslevel7, manager.enemieslevel8 };
		// This single frame is when the player gets placed.
		run("wait 0.02");
		// Min caps the index at 7, so mission 9 expects the same start as mission 8.
		Assert.Equal(0f, distance(manager.player.transform, manager.playerpositions[System.Math.Min(mission, 8) - 1]));
		for (int g = 0; g < 8; g++)
			Assert.All(groups[g], e => Assert.Equal(g == mission - 1, (bool)e));
		// Only mission 2 checks its soldiers. Every other mission loops over an empty array.
		foreach (var e in mission == 2 ? groups[1] : new GameObject[0])
		{
			Assert.Equal(NWEEMENYAI.Status.hiding, e.GetComponent<NWEEMENYAI>().cruttentStatus);
			Assert.Equal(0f, distance(e.transform, e.GetComponent<NWEEMENYAI>().hidingpoint));
		}
	}

	[Theory]
	[InlineData(1, "shoot,headshot", "pass")]
	[InlineData(1, "shoot,hit", "fail")]
	[InlineData(2, "shoot,hit,shoot,hit", "pass")]
	[InlineData(2, "shoot,hit,shoot", "fail")]
	[InlineData(2, "shoot,hit", "open")]
	[InlineData(4, "shoot,hit,shoot,hit,shoot", "pass")]
	[InlineData(4, "shoot,hit,shoot,shoot", "open")]
	[InlineData(4, "shoot,hit,shoot,shoot,shoot", "fail")]
	[InlineData(5, "shoot,hit,shoot,hit,shoot,hit", "pass")]
	[InlineData(5, "shoot,hit,shoot,hit,shoot,shoot", "fail")]
	[InlineData(6, "shoot,hit,shoot,hit", "pass")]
	[InlineData(6, "shoot,hit,shoot,shoot", "fail")]
	[InlineData(7, "shoot,hit,shoot,hit,shoot,hit", "pass")]
	[InlineData(7, "shoot,hit,shoot,hit,shoot,shoot", "fail")]
	[InlineData(8, "shoot,hit,shoot,hit,shoot,hit,shoot,shoot,shoot", "open")]
	[InlineData(8, "shoot,hit,shoot,hit,shoot,hit,shoot,shoot,shoot,hit", "pass")]
	[InlineData(9, "hit,hit,wait 0.02,hit,hit,hit", "open")]
	[InlineData(9, "hit,hit,wait 0.02,hit,hit,hit,hit", "pass")]
	public void a_mission_passes_or_fails_by_its_rule_two_seconds_later(int mission, string play, string result)
	{
		var manager = load(mission);
		// After the commands, 1.96 s with no panel and then 0.1 s more pins the result to about
		// two seconds after play ends. "open" means the main panel stays on and neither result
		// panel shows.
		run("wait 0.02");
		run(play.Split(','));
		run("wait 1.96");
		Assert.False(manager.missionpasspanel.gameObject.activeSelf || manager.missionfailpanel.gameObject.activeSelf);
		run("wait 0.1");
		Assert.Equal(result == "pass", manager.missionpasspanel.gameObject.activeSelf);
		Assert.Equal(result == "fail", manager.missionfailpanel.gameObject.activeSelf);
		Assert.Equal(result == "open", manager.mainpanel.gameObject.activeSelf);
		Assert.Equal(result == "open", Gamemanager.guienable1);
	}

	[Theory]
	[InlineData("nextlevel", 2)]
	[InlineData("restart", 1)]
	public void the_result_buttons_clear_the_counters_and_play_the_next_or_same_mission(string button, int next)
	{
		load(1);
		// Per the table above, a headshot passes mission 1 and a plain hit fails it. After 2.1 s
		// the pass or fail panel is up with the button to click.
		run("shoot", button == "nextlevel" ? "headshot" : "hit", "wait 2.1", "click " + button);
		Assert.Equal(next, MISSITIONMANAGER.missionnumber);
		// Both buttons reload scene 3. Only the mission number tells them apart.
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(Gamemanager.guienable1);
		Assert.False(MISSITIONMANAGER.headshot);
		Assert.Equal(0, MISSITIONMANAGER.enemykilled + MISSITIONMANAGER.bulletfired);
		run("wait 0.02");
		// The reload replaced the objects, so the player and manager are looked up again. After
		// one frame the player sits at position next-1.
		Assert.Equal(0f, distance(GameObject.Find("Player").transform, find<MISSITIONMANAGER>("MISSITIONMANAGER").playerpositions[next - 1]));
	}

	[Fact]
	public void patrols_wrap_round_their_points_and_a_relaxed_patrol_stands_at_point_1()
	{
		load(1);
		var walker = soldier(1);
		until(() => walker.currentindex == 1);
		Assert.Equal(1f, walker.GetComponent<NavMeshAgent>().speed);
		until(() => walker.currentindex == 0);
		// When the index wraps back to 0, the soldier is still near point 1, so the index moves on
		// as the soldier arrives.
		Assert.True(distance(walker, walker.petrolpoints[1]) < 1.1f);
		// load builds mission 3 afresh in the same test.
		load(3);
		var relaxed = soldier(3);
		var agent = relaxed.GetComponent<NavMeshAgent>();
		// The relaxed soldier turns its agent off while it stands.
		until(() => !agent.enabled);
		Assert.True(distance(relaxed, relaxed.petrolpoints[1]) < 1);
		// until returns how long the agent stayed off, which must match standwhilepetroltime
		// within 0.05 s.
		Assert.InRange(until(() => agent.enabled), relaxed.standwhilepetroltime - 0.05f, relaxed.standwhilepetroltime + 0.05f);
		run("wait 1");
		Assert.True(distance(relaxed, relaxed.petrolpoints[1]) > 1);
	}

	[Theory]
	[InlineData(4, "Idle")]
	[InlineData(5, "Standing")]
	public void idle_and_captive_holding_soldiers_stay_where_they_are(int mission, string clip)
	{
		load(mission);
		var guard = soldier(mission);
		var place = guard.transform.position;
		run("wait 2");
		Assert.True(guard.animation.IsPlaying(clip));
		// Position is compared exactly, so even a small drift over 2 s fails.
		Assert.Equal(place, guard.transform.position);
	}

	[Fact]
	public void a_soldier_changes_position_fires_there_and_crouches_after_four_shots()
	{
		load(6);
		var mover = soldier(6);
		// One frame lets currentindex be chosen before its point is read.
		run("wait 0.02");
		var point = mover.petrolpoints[mover.currentindex];
		until(() => mover.cruttentStatus == NWEEMENYAI.Status.firing);
		Assert.True(distance(mover, point) < 1);
		// Four shots spaced firingrate apart. For example, a rate of 0.5 gives a window of 2.0 to
		// 2.2 s.
		Assert.InRange(until(() => mover.cruttentStatus == NWEEMENYAI.Status.hiding), 4 * mover.firingrate, 4 * mover.firingrate + 0.2f);
		Assert.Equal(mover.firingpositionmain.transform.rotation, mover.firingposition.transform.rotation);
		// Bullets are taken as rigidbodies still within 1 mm of the muzzle. Four distinct
		// rotations mean each shot left in its own direction.
		var shots = Object.FindObjectsOfType<Rigidbody>().Where(b => distance(b, mover.firingposition) < 0.001f);
		Assert.Equal(4, shots.Select(b => b.transform.rotation).Distinct().Count());
		// The crouch lasts between 6 and 10 s before the soldier moves again.
		Assert.InRange(until(() => mover.cruttentStatus == NWEEMENYAI.Status.changeingposition), 6, 10);
		until(() => mover.cruttentStatus == NWEEMENYAI.Status.firing);
		Assert.True(distance(mover, point) > 1);
	}

	[Fact]
	public void a_soldier_with_a_single_patrol_point_changes_position_to_it()
	{
		load(6);
		var mover = soldier(6);
		// The list shrinks to one element, the old point 1.
		mover.petrolpoints = new[] { mover.petrolpoints[1] };
		// The lower bound keeps firing from starting at once. The upper bound stays under until's
		// 30 s limit.
		Assert.InRange(until(() => mover.cruttentStatus == NWEEMENYAI.Status.firing), 0.1f, 29);
		Assert.True(distance(mover, mover.petrolpoints[0]) < 1);
	}

	[Fact]
	public void soldiers_run_to_their_hidingpoint_a_second_after_the_first_bullet_and_fire_from_there()
	{
		load(7);
		var runner = soldier(7);
		run("shoot", "wait 0.98");
		Assert.Equal(NWEEMENYAI.Status.firing, runner.cruttentStatus);
		// The switch to runtohide falls between 0.98 and 1.04 s after the shot.
		run("wait 0.06");
		Assert.Equal(NWEEMENYAI.Status.runtohide, runner.cruttentStatus);
		until(() => runner.cruttentStatus == NWEEMENYAI.Status.firing);
		Assert.True(distance(runner, runner.hidingpoint) < 1);
	}

	[Fact]
	public void the_helicopter_comes_at_two_kills_and_its_gunners_run_fire_crouch_and_move_on()
	{
		var manager = load(9);
		run("wait 0.02", "hit");
		Assert.False(manager.level9helicopter.activeSelf);
		// The first hit leaves the helicopter off. The second hit, with two frames, brings it in.
		run("hit", "wait 0.04");
		Assert.True(manager.level9helicopter.activeSelf);
		// Gunners are EnemyAi, not NWEEMENYAI, and have their own Status.
		var gunner = find<EnemyAi>("gunner0");
		var first = gunner.currentindex;
		until(() => gunner.cruttentStatus == EnemyAi.Status.firing);
		Assert.True(distance(gunner, gunner.petrolpoints[first]) < 1);
		Assert.InRange(until(() => gunner.cruttentStatus == EnemyAi.Status.hiding), 4 * gunner.firingrate, 4 * gunner.firingrate + 0.2f);
		Assert.InRange(until(() => gunner.cruttentStatus == EnemyAi.Status.changeingposition), 3, 6);
		run("wait 0.02");
		Assert.NotEqual(first, gunner.currentindex);
	}

	[Fact]
	public void the_kill_cameras_detach_turn_and_go_or_orbit_the_round_while_on()
	{
		load(3);
		// One frame after a shot in mission 3, both kill cameras and the bullet mesh exist.
		run("shoot", "wait 0.02");
		var action = find<actioncamera>("actioncamera");
		var orbit = find<bulletcamrotate>("bulletcamera");
		var mesh = GameObject.Find("bulletmesh");
		Assert.Null(action.transform.parent);
		var turn = facing(action, mesh);
		var start = orbit.transform.position;
		var radius = distance(orbit, mesh);
		run("wait 1");
		Assert.NotEqual(start, orbit.transform.position);
		// The orbit keeps its radius to 3 decimals and aims at the mesh to 4.
		Assert.Equal(radius, distance(orbit, mesh), 3);
		Assert.Equal(1f, facing(orbit, mesh), 4);
		Assert.True(facing(action, mesh) > turn);
		orbit.GetComponent<Camera>().enabled = false;
		start = orbit.transform.position;
		// With its Camera off, the orbit stops moving. About three seconds after the shot, the
		// action camera object is destroyed.
		run("wait 2.04");
		Assert.Equal(start, orbit.transform.position);
		Assert.False(action);
	}
}
