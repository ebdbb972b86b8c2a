/*
 * Starts the level scene straight from a saved start level and checks the cats, the camera and the
 * level objects. ToLevel sets up a level with the cats on the ground and touch input, and the
 * tests then send commands and read positions, velocities, colliders and labels. PushedBy does not
 * go through the commands: it calls one cat's move and physics step itself to measure the push it
 * gives. Tests that call ToLevel twice restart the scene in the same world.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : World
{
	/// <summary>Starts the level scene on a level, cats standing on the ground, touch controls.</summary>
	static void ToLevel(int level)
	{
		// The level scene reads start_level to choose which level to build.
		PlayerPrefs.SetInt("start_level", level);
		LeftRightJumpClass.SetInputType(INPUT_TYPE.TOUCH);
		Engine.Start("level_07");
		Play("wait 0.2s");
		// Only level 0 opens with a hint. It freezes time, so it has to be closed before the cats
		// can move.
		if (level == 0) Play("tap close_hint");
		Play("contact little ground 0 1", "contact middle ground 0 1", "contact big ground 0 1", "wait 0.5s");
	}

	static Transform At(string name) { return Named(name).transform; }

	[Fact]
	public void LevelStartsTheSavedLevelAndRestarts()
	{
		ToLevel(1);
		Assert.Equal(1, AllLevelsClass.GetLevelNumber());
		Assert.True(Shown("wheel"));
		Assert.False(Shown("door"));
		Assert.Equal("0/2", Get<GUIText>("sausages").text);
		// The camera is kept between these borders; the camera test reuses the 7.9 span between
		// them.
		Assert.Equal(-1.95f, FollowCat.leftBorder, 3);
		Assert.Equal(5.95f, FollowCat.rightBorder, 3);
		// The active cat's button is drawn at alpha 0.5, the others at 0.15.
		Assert.Equal(0.5f, Get<GUITexture>("cat_1").color.a);
		Play("touch 900 300 30", "release little ground", "wait 0.2s");
		Assert.True(At("little").position.x > -2.8f);
		// The key press restarts the level. The cat is back at -3, and its contact list is
		// emptied, so downCollider is null.
		Play("key 8", "wait 0.1s");
		Assert.Equal(-3, At("little").position.x, 3);
		Assert.Null(Get<CatClass>("little").downCollider);
		// Pushing the wheel down onto the middle cat loses the level, and the loss is logged.
		Play("move wheel 0 -1", "contact wheel middle 0 -1", "wait 3");
		Assert.Contains("Lose Level", Engine.lines);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void CatsWalkAndJumpByTouchZonesAndByTilt()
	{
		ToLevel(1);
		var little = Get<CatClass>("little");
		Play("touch 900 300 30");
		Assert.True(little.transform.position.x > -2.8f);
		// A touch on the right side starts a walk to the right, with the speed capped at 1.5.
		Assert.True(little.rigidbody.velocity.x > 0 && little.rigidbody.velocity.x <= 1.5f);
		Play("move little 0 0", "wait 0.5s", "touch 100 300 1", "touch 100 300 1");
		// Two touches on the left make a jump. The launch speed is the one that reaches jumpHeight
		// under 9.81 gravity, v = sqrt(2gh), and the body turns to face left.
		Assert.Equal(Mathf.Sqrt(2 * 9.81f * little.jumpHeight), little.rigidbody.velocity.y, 3);
		Assert.Equal(180, At("little_body").rotation.eulerAngles.y);
		Play("move little 0 0", "wait 1s");
		Assert.Equal("little_stand", Get<Renderer>("little_body").material.mainTexture.name);
		Play("release little ground", "wait 1", "move little 0 -2", "contact little ground 0 1", "wait 0.1s");
		Assert.Equal("little_jump", Get<Renderer>("little_body").material.mainTexture.name);

		LeftRightJumpClass.SetInputType(INPUT_TYPE.ACCELERATION);
		// A tilt of -0.1 is below the threshold and leaves the cat still, while -0.5 moves it
		// right.
		Play("move little 0 0", "tilt 0 -0.1", "wait 10");
		Assert.Equal(0, little.rigidbody.velocity.x);
		Play("tilt 0 -0.5", "wait 10");
		Assert.True(little.rigidbody.velocity.x > 0);
		// A touch still makes a jump when tilt input is in use.
		Play("tilt 0 0", "move little 0 0", "touch 500 300 3 0 30");
		Assert.True(little.rigidbody.velocity.y > 3);
	}

	[Fact]
	public void CatButtonsSwitchTheActiveCat()
	{
		ToLevel(1);
		Sounds();
		Play("tap cat_3");
		// After switching to cat_3, its button is at alpha 0.5 and y 0.88 while the others stay at
		// 0.15 and 0.9. One switch sound plays.
		Assert.Equal(new[] { 0.15f, 0.15f, 0.5f }, new[] { "cat_1", "cat_2", "cat_3" }.Select(n => Get<GUITexture>(n).color.a));
		Assert.Equal(new[] { 0.9f, 0.9f, 0.88f }, new[] { "cat_1", "cat_2", "cat_3" }.Select(n => At(n).position.y));
		Assert.Equal(new[] { "switch 1" }, Sounds());
		Play("touch 900 300 10");
		Assert.True(At("big").position.x > -1);
		// Tapping the cat that is already active plays no sound.
		Play("tap cat_3");
		Assert.Empty(Sounds());
		ToLevel(1);
		Play("tap cat_2");
		Assert.Equal(0.88f, At("cat_2").position.y);
	}

	[Fact]
	public void CameraFollowsTheActiveCatWithinTheBorders()
	{
		ToLevel(1);
		// At the start the camera sits on the left border.
		Assert.Equal(-1.95f, At("main_camera").position.x, 3);
		At("little").position = new Vector3(6, 0.3f, 0);
		Play("wait 3s");
		var camera = At("main_camera").position.x;
		Assert.Equal(5, camera, 1);
		// The background moves against the camera: at the left border (-1.95) it is at 4.05, and
		// across the 7.9 span it moves 4.1, so at the right border it is at -0.05.
		Assert.Equal((camera + 1.95f) / 7.9f * -4.1f + 4.05f, At("back_ground").position.x, 3);
		// The marker shows where the cat is relative to the camera. With the camera at 5 and the
		// cat at 6, x = 1/8 + 0.5 = 0.625, and y = -1.2/6 + 0.5 = 0.3.
		Assert.Equal((6 - camera) / 8 + 0.5f, At("little_marker").position.x, 3);
		Assert.Equal((0.3f - 1.5f) / 6 + 0.5f, At("little_marker").position.y, 3);
	}

	[Fact]
	public void LevelObjectsAnswerTheCats()
	{
		ToLevel(0);
		Sounds();
		// The door opens while the big cat stands on the button and closes after it leaves, with
		// one sound each way.
		Play("trigger big door_button 0 1", "wait 1.5s");
		Assert.Equal(-90, At("door").rotation.eulerAngles.y, 3);
		Play("release big door_button", "wait 2s");
		Assert.Equal(0, At("door").rotation.eulerAngles.y, 3);
		Assert.Equal(2, Sounds().Count(s => s.StartsWith("door")));

		// Two cats touching the same sausage count it once, for 1/3, and play a single sound.
		Play("trigger little sausage_2 1 0", "trigger middle sausage_2 1 0", "wait 2");
		Assert.Equal("1/3", Get<GUIText>("sausages").text);
		Assert.Equal(180, At("sausage_2").rotation.eulerAngles.y);
		Assert.Single(Sounds(), s => s.StartsWith("sausage"));

		Play("contact middle_feet trampoline 0 1", "wait 2");
		// The trampoline launches at the speed for a 1.55 height, v = sqrt(2·9.81·1.55).
		Assert.Equal(Mathf.Sqrt(2 * 9.81f * 1.55f), Get<Rigidbody>("middle").velocity.y, 3);
		Play("trigger box pit 0 1", "wait 2");
		// A box that falls into the pit is hidden.
		Assert.False(Shown("box"));

		foreach (var cat in new[] { "little", "middle", "big" }) Play("trigger " + cat + " finish 0 1");
		Play("wait 2");
		Assert.True(Shown("complete_panel") || Shown("level_label"));
		Assert.Equal("LEVEL 1", Get<GUIText>("level_label").text);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void CatsPushLighterNeighboursAndAreBlockedByHeavyOnes()
	{
		ToLevel(0);
		var middle = Get<CatClass>("middle");
		At("little").position = new Vector3(-1.5f, 0.3f, 0);
		Play("tap cat_2", "contact middle little -1 0", "wait 2");
		Assert.Equal(Get<Collider>("little"), middle.rightCollider);
		// The expected push is the product of these factors: middle moves little, which is
		// touching it on the right.
		Assert.Equal(1.5f * 800 * Time.deltaTime * 1.7f * Time.fixedDeltaTime, PushedBy(middle), 4);

		Play("contact little big -1 0", "wait 2");
		// Pushing is stopped when the cat in front is itself against the heavy big cat.
		Assert.Equal(0, PushedBy(middle));

		Play("release little big", "release middle little", "contact middle big -1 0", "wait 2");
		// The middle cat cannot push the big cat directly.
		Assert.Equal(0, PushedBy(middle));

		var little = Get<CatClass>("little");
		var box = Get<Rigidbody>("box");
		Play("release little ground", "contact little box 0 1", "wait 2");
		PushedBy(little);
		Play("release little box", "contact little ground 0 1", "wait 2");
		box.velocity = Vector3.zero;
		PushedBy(little);
		// The earlier push is not checked. Once on the ground, away from the box, the little cat's
		// move leaves the box at rest.
		Assert.Equal(0, box.velocity.x);
		Play("release little ground", "wait 1", "contact little wall -1 0", "contact little ground 0 1", "wait 2");
		// A wall on the left blocks a push to the right as well.
		Assert.Equal(0, PushedBy(little));
	}

	/// <summary>The speed that one physics step gives a cat at rest after a move to the right.</summary>
	static float PushedBy(CatClass cat)
	{
		// Velocity is zeroed before and after the step, so the reading is the push from one step
		// only and the next check starts at rest.
		cat.rigidbody.velocity = Vector3.zero;
		cat.MoveRight(1);
		cat.FixedUpdate();
		var speed = cat.rigidbody.velocity.x;
		cat.rigidbody.velocity = Vector3.zero;
		return speed;
	}

	[Fact]
	public void ContactsAreSortedBySideAndClearedOnExit()
	{
		ToLevel(1);
		var little = Get<CatClass>("little");
		Assert.Equal(Get<Collider>("ground"), little.downCollider);
		// Each contact is filed by the side it touches: a neighbour to the right, a board above.
		// The middle cat sees the same contact on its left.
		Play("contact little middle -1 0", "contact little board 0 -1", "wait 2");
		Assert.Equal(Get<Collider>("middle"), little.rightCollider);
		Assert.Equal(Get<Collider>("board"), little.upCollider);
		Assert.Equal(Get<Collider>("little"), Get<CatClass>("middle").leftCollider);
		// A diagonal contact is not filed on the left side.
		Play("contact little wheel 0.5 0.5", "wait 2");
		Assert.Null(little.leftCollider);
		// Releasing contacts empties those sides and keeps the ground below.
		Play("release little middle", "release little board", "wait 2");
		Assert.Null(little.rightCollider);
		Assert.Null(little.upCollider);
		Assert.Equal(Get<Collider>("ground"), little.downCollider);
	}

	[Fact]
	public void ButtonsSinkFromAboveOnlyAndRiseAfterRelease()
	{
		ToLevel(0);
		var top = At("door_button_top");
		float start = top.position.y;
		// With the little cat moved down to y -0.5, its trigger does not press the button top.
		At("little").position = new Vector3(5, -0.5f, 0);
		Play("trigger little door_button 0 1", "wait 1s");
		Assert.Equal(start, top.position.y);
		Play("release little door_button", "trigger middle door_button 0 1", "wait 1s");
		// Pressing from above sinks the top by 0.04.
		Assert.Equal(start - 0.04f, top.position.y, 4);
		Play("release middle door_button", "wait 3");
		// After release the top stays down for 3s and is back up within one more second.
		Assert.Equal(start - 0.04f, top.position.y, 4);
		Play("wait 1s");
		Assert.Equal(start, top.position.y, 4);
	}

	[Fact]
	public void BridgesSlideToTheirStopsAndAVerticalOneWaitsWhilePressed()
	{
		ToLevel(0);
		var bridge = Get<Rigidbody>("bridge_h");
		Play("trigger big bridge_h_button 0 1", "wait 3s");
		// The bridge stops at x 4 and turns kinematic. After release it slides back to 2.
		Assert.Equal(4, bridge.transform.position.x);
		Assert.True(bridge.isKinematic);
		Play("release big bridge_h_button", "wait 3s");
		Assert.Equal(2, bridge.transform.position.x);

		Play("key 8");
		ToLevel(1);
		var vertical = Get<Rigidbody>("bridge_v");
		// The middle cat's feet touching the rising bridge stop it between 0 and -1. It holds
		// there while the contact lasts, then goes to -1 and turns kinematic.
		Play("trigger big bridge_v_button 0 1", "wait 0.6s", "contact bridge_v middle_feet 0 1", "wait 2", "move bridge_v 0 0", "wait 0.5s");
		float held = vertical.transform.position.y;
		Assert.True(held < 0 && held > -1);
		Play("wait 0.5s");
		Assert.Equal(held, vertical.transform.position.y);
		Play("release bridge_v middle_feet", "wait 2s");
		Assert.Equal(-1, vertical.transform.position.y);
		Assert.True(vertical.isKinematic);
	}
}
