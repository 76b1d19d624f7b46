/*
 * Checks the game's single-purpose behaviours one at a time: each test places a bare object with
 * one component, runs frames through the host, and compares positions, scales, colours, speeds or
 * printed output with values worked out by hand. The helpers share the setup: Place builds and
 * positions the object, Tagged makes the colliders that trigger messages carry, and Near compares
 * vectors with a tolerance.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example;

public class BehaviourTests : Host
{
	/// <summary>
	/// The position is set before AddComponent, so Awake already sees it.
	/// </summary>
	static T Place<T>(string name, float x = 0, float y = 0) where T : Component, new()
	{
		GameObject o = Make(name);
		o.transform.position = new Vector3(x, y, 0);
		return o.AddComponent<T>();
	}

	/// <summary>
	/// The object is named after its tag so several shots can coexist, and the tag is what the
	/// bouncing behaviours look at.
	/// </summary>
	static Collider2D Tagged(string tag)
	{
		GameObject o = Make(tag + "Shot");
		o.tag = tag;
		return o.AddComponent<PolygonCollider2D>();
	}

	/// <summary>
	/// Allows 0.1 of distance, so float drift from the repeated rotations does not fail a check.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.1f);
	}

	[Fact]
	public void BackgroundChangeColorPicksFromThePalette()
	{
		BackgroundScript background = Place<BackgroundScript>("Background");
		background.gameObject.SendMessage("ChangeColor", null);
		// The eight Color32 values convert implicitly to Color by dividing each channel by 255,
		// the form defaultColor is compared in.
		Color[] palette = { new Color32(119, 158, 203, 255), new Color32(255, 179, 71, 255), new Color32(177, 156, 217, 255), new Color32(179, 158, 181, 255),
			new Color32(222, 165, 164, 255), new Color32(150, 111, 214, 255), new Color32(244, 154, 194, 255), new Color32(255, 105, 97, 255) };
		Assert.Contains(background.defaultColor, palette);
	}

	[Fact]
	public void BoundaryFitsTheCameraView()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 5;
		Boundary boundary = Place<Boundary>("Boundary");
		Frames(1);
		// 10 is twice the orthographic size of 5, and 5.625 is 10 × 1080 / 1920.
		Near(new Vector3(5.625f, 10, 0.1f), boundary.transform.localScale);
	}

	[Fact]
	public void DestroyAfterAnimationEndRemovesTheObjectAfterTheDuration()
	{
		// With a one-second duration, eight frames of 0.125 reach the mark; Destroy acts only at a
		// frame's end, so the object is checked as gone only two frames later.
		Place<DestroyAfterAnimationEnd>("Explosion").animationDuration = 1;
		Frames(8, 0.125f);
		Assert.NotNull(GameObject.Find("Explosion"));
		Frames(2, 0.125f);
		Assert.Null(GameObject.Find("Explosion"));
	}

	[Fact]
	public void EllipticalPathFollowsTheEllipse()
	{
		EllipticalPath path = Place<EllipticalPath>("Moon");
		path.center = new Vector3(1, 2, 0);
		// Two half-second frames make one second, which the expected point uses as 1 radian on
		// radii 5 and 10 around the centre.
		Frames(2, 0.5f);
		Near(new Vector3(1 + 5 * Mathf.Cos(1), 2 + 10 * Mathf.Sin(1), 0), path.transform.position);
	}

	[Fact]
	public void FPSDisplayShowsSmoothedFrameTime()
	{
		Place<FPSDisplay>("FPS");
		// 300 frames at 1/60 s give the smoothed value time to settle at 16.7 ms, and the last
		// printed line is the latest label.
		Frames(300, 1 / 60f);
		string[] lines = output.ToString().Trim().Split('\n');
		Assert.Equal("GUI.Label: \"16.7 ms (60 fps)\" at font size 38", lines[lines.Length - 1].Trim());
	}

	[Fact]
	public void FadeInOutFadesTheSpriteAndItsColliderInTurn()
	{
		GameObject ghost = Make("Ghost");
		SpriteRenderer sprite = ghost.AddComponent<SpriteRenderer>();
		PolygonCollider2D collider = ghost.AddComponent<PolygonCollider2D>();
		ghost.AddComponent<FadeInOut>();
		// The checks follow one full cycle: still opaque, then fading with the collider off, fully
		// clear, returning with the collider back on, opaque again, and fading once more.
		Frames(9);
		Assert.Equal(1f, sprite.color.a);
		Frames(4);
		Assert.True(sprite.color.a < 0.75f && !collider.enabled);
		Frames(8);
		Assert.True(sprite.color.a <= 0);
		Frames(12);
		Assert.True(sprite.color.a > 0 && collider.enabled);
		Frames(10);
		Assert.True(sprite.color.a >= 1);
		Frames(20);
		Assert.True(sprite.color.a < 1);
	}

	[Fact]
	public void GrowShrinkGrowsShrinksAndGrowsAgain()
	{
		GrowShrink pulse = Place<GrowShrink>("Pulse");
		pulse.growthSpeed = pulse.shrinkSpeed = 0.5f;
		// At speed 0.5 the 21 frames take the scale from 1 up to 2; the next 21 bring it back to
		// 1, and five more start it growing again.
		Frames(21);
		Assert.Equal(2f, pulse.transform.localScale.x);
		Frames(21);
		Assert.Equal(1f, pulse.transform.localScale.x);
		Frames(5);
		Assert.True(pulse.transform.localScale.x > 1);
	}

	[Fact]
	public void RotateTurnsAndFlipsOnItsTimer()
	{
		Rotate timed = Place<Rotate>("Timed");
		timed.rotateSpeed = 90;
		timed.changeRotationDirectionTime = 1;
		Rotate steady = Place<Rotate>("Steady");
		steady.rotateSpeed = 90;
		// 50 frames of 0.02 make one second, so at 90 degrees a second up turns a quarter turn
		// about z from (0, 1, 0) to (-1, 0, 0); the one-second timer then sends it back.
		Frames(50, 0.02f);
		Near(new Vector3(-1, 0, 0), timed.transform.up);
		Frames(50, 0.02f);
		Near(Vector3.up, timed.transform.up);
		// With no timer it keeps turning the same way.
		Near(new Vector3(0, -1, 0), steady.transform.up);
	}

	[Fact]
	public void BouncesFlipOnlyForEnemies()
	{
		Rotate rotate = Place<Rotate>("Ring");
		rotate.bounceRotationChange = true;
		RotateAroundTarget2 orbit = Place<RotateAroundTarget2>("Orbit");
		orbit.bounceRotationChange = true;
		Rotate bounced = Place<Rotate>("Bounced");
		bounced.gameObject.AddComponent<bounceDirectionChange>();
		// Each component receives a Player collider first and an Enemy collider second, so the
		// speeds asserted below show what both hits together left.
		foreach (string tag in new[] { "Player", "Enemy" }) {
			Collider2D shot = Tagged(tag);
			rotate.gameObject.SendMessage("OnTriggerEnter2D", shot);
			orbit.gameObject.SendMessage("OnTriggerEnter2D", shot);
			bounced.gameObject.SendMessage("OnTriggerEnter2D", shot);
		}
		Assert.Equal(50f, rotate.rotateSpeed);
		Assert.Equal(-80f, orbit.rotationSpeed);
		Assert.Equal(50f, bounced.rotateSpeed);
	}

	[Fact]
	public void RotateAroundTargetOrbitsItsTarget()
	{
		RotateAroundTarget orbit = Place<RotateAroundTarget>("Satellite", 3, 1);
		orbit.target = Make("Planet");
		orbit.target.transform.position = new Vector3(1, 1, 0);
		orbit.degrees = 90;
		// From (3, 1) around (1, 1) the radius is 2; a quarter turn at 90 degrees a second over
		// one second lands at (1, 3).
		Frames(4, 0.25f);
		Near(new Vector3(1, 3, 0), orbit.transform.position);
	}

	[Fact]
	public void RotateAroundTarget2SnapsToItsRadiusAndOrbits()
	{
		RotateAroundTarget2 orbit = Place<RotateAroundTarget2>("Satellite", 1, 0);
		orbit.center = Make("Center").transform;
		orbit.axis = Vector3.forward;
		orbit.rotationSpeed = 90;
		// A frame of zero length moves nothing along the orbit, so the jump from (1, 0) to (2, 0)
		// is the snap to the radius; one second at 90 degrees then reaches (0, 2).
		Frames(1, 0);
		Near(new Vector3(2, 0, 0), orbit.transform.position);
		Frames(4, 0.25f);
		Near(new Vector3(0, 2, 0), orbit.transform.position);
	}

	[Fact]
	public void SetButtonAndSetSpriteLoadSpritesByName()
	{
		// Empty files are enough because the stub Resources.Load only checks that a file of that
		// name exists.
		string sprites = Path.Combine(AppContext.BaseDirectory, "Resources", "Sprites");
		Directory.CreateDirectory(Path.Combine(sprites, "Menu"));
		Directory.CreateDirectory(Path.Combine(sprites, "Map"));
		foreach (string file in new[] { "Menu/Menu_Play_Hover@1x.png", "Menu/Menu_Play_Pressed@1x.png", "Map/Map_Bg.png" }) {
			File.WriteAllBytes(Path.Combine(sprites, file), new byte[0]);
		}
		try {
			Button button = Place<Button>("Menu_Play");
			button.gameObject.AddComponent<SetButton>();
			Image image = Place<Image>("Map_Bg");
			image.gameObject.AddComponent<SetSprite>();
			Frames(1);
			Assert.Equal("Menu_Play_Hover@1x", button.spriteState.highlightedSprite.name);
			Assert.Equal("Menu_Play_Pressed@1x", button.spriteState.pressedSprite.name);
			Assert.Equal("Map_Bg", image.sprite.name);
		}
		finally {
			// Removed even when a check fails, so the files do not linger in later runs.
			Directory.Delete(sprites, true);
		}
	}

	[Fact]
	public void EntropyHandlerScattersEachChild()
	{
		GameObject cluster = Place<entropyHandler>("Cluster").gameObject;
		Transform[] children = { Make("A", cluster).transform, Make("B", cluster).transform };
		// B starts at (3, -4) and A at the origin, so each child's move is measured from its own
		// start.
		children[1].position = new Vector3(3, -4, 0);
		Vector3[] start = { children[0].position, children[1].position };
		Frames(3, 0.05f);
		for (int i = 0; i < 2; i++) {
			Vector3 moved = children[i].position;
			Assert.True(Math.Abs(moved.x - start[i].x) <= 2 && Math.Abs(moved.y - start[i].y) <= 2 && moved.z == 1);
			Assert.NotEqual(start[i].x, moved.x);
		}
	}

	[Fact]
	public void ObjectReflectionBounceMovesAlongUpAndReverses()
	{
		objectReflectionBounce ball = Place<objectReflectionBounce>("Ball");
		ball.speed = 2;
		// A quarter turn about z points up along (-1, 0, 0), so speed 2 for one second should
		// carry the ball to (-2, 0, 0).
		ball.transform.Rotate(0, 0, 90);
		Frames(4, 0.25f);
		Near(new Vector3(-2, 0, 0), ball.transform.position);
		// Leaving a Wall reverses the direction, and another second brings the ball back to the
		// origin.
		ball.gameObject.SendMessage("OnTriggerExit2D", Tagged("Wall"));
		Frames(4, 0.25f);
		Near(new Vector3(0, 0, 0), ball.transform.position);
	}
}
