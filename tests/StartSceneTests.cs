/*
 * Tests for the start-scene behaviours. Each test builds inactive objects with the Scene helpers,
 * sets their fields, activates them, steps frames and checks animation states, positions or
 * textures. The tests read only fields and scene state, so each check shows what the behaviour has
 * done by that frame.
 */
using UnityEngine;
using Xunit;

public class StartSceneTests : Scene
{
	[Fact]
	public void RoleFaceSwitchesToIdle2AndBack()
	{
		GameObject role = Inactive("role");
		Animation anim = Clips(role, 1, "idle_01");
		Clips(role, 2, "idle_02");
		HumanFace face = role.AddComponent<HumanFace>();
		face.Eye = new Texture[7];
		face.Mouth = new Texture[5];
		for (int i = 0; i < 7; i++) face.Eye[i] = new Texture2D(1, 1);
		for (int i = 0; i < 5; i++) face.Mouth[i] = new Texture2D(1, 1);
		face.eyeRenderer = Child("eyes", role.transform).AddComponent<MeshRenderer>();
		face.mouthRenderer = Child("mouth", role.transform).AddComponent<MeshRenderer>();
		UIAnim ui = role.AddComponent<UIAnim>();
		ui.idle_01 = Clip("idle_01");
		ui.idle_02 = Clip("idle_02");
		ui.idle_01_value = new animValue();
		ui.idle_02_value = new animValue { wrapMode = WrapMode.ClampForever };
		ui.PlayID = 1;
		role.SetActive(true);
		// The checks bracket the switch. After 159 steps idle_01 still plays and the eyes are not
		// on their last texture. Two steps later idle_02 plays, with Eye[6] and Mouth[4] shown.
		Frames(159, 0.05f);
		Assert.True(anim["idle_01"].enabled);
		Assert.NotSame(face.Eye[6], face.eyeRenderer.material.mainTexture);
		Frames(2, 0.05f);
		Assert.True(anim["idle_02"].enabled);
		Assert.Same(face.Eye[6], face.eyeRenderer.material.mainTexture);
		Assert.Same(face.Mouth[4], face.mouthRenderer.material.mainTexture);
		// After 42 more steps idle_01 is back and PlayID is 1 again, so the return restores the
		// state before the switch. It also leaves the eyes off index 6.
		Frames(42, 0.05f);
		Assert.True(anim["idle_01"].enabled);
		Assert.False(anim["idle_02"].enabled);
		Assert.Equal(1, ui.PlayID);
		Assert.NotEqual(6, face.EyeID);
	}

	[Fact]
	public void SplineFollowerPassesThePointsAtTheirTimesAndStartsOver()
	{
		SplineController spline = new GameObject("spline").AddComponent<SplineController>();
		spline.Duration = 3;
		Child("p0", spline.transform);
		Child("p1", spline.transform).transform.position = new Vector3(10, 0, 0);
		Child("p2", spline.transform).transform.position = new Vector3(10, 0, 10);
		GameObject boat = Inactive("boat");
		boat.AddComponent<SplineRunTest>().splineCtrl = spline;
		boat.SetActive(true);
		// The boat reaches p1 after 50 frames and p2 after 100 frames.
		Frames(50);
		Near(new Vector3(10, 0, 0), boat.transform.position);
		Frames(50);
		Near(new Vector3(10, 0, 10), boat.transform.position);
		// After 175 frames the boat is at (5,0,0), halfway between p0 and p1, so the path starts
		// over at p0 rather than stopping at p2.
		Frames(75);
		Near(new Vector3(5, 0, 0), boat.transform.position);
	}

	[Fact]
	public void FrogJumpsFromTheWaterThenWaitsInALoop()
	{
		GameObject go = Inactive("frog");
		StartSceneFlog frog = go.AddComponent<StartSceneFlog>();
		frog.ani = Clips(go, 1, "JumpFromWater", "AwaitLocal");
		frog.child = Child("model", go.transform).transform;
		frog.child.localPosition = new Vector3(1.831609F, -1.529627F, -1.661295F);
		go.SetActive(true);
		// On the first frame the frog resets the model to local zero and starts JumpFromWater.
		// Disabling it at the end puts the starting offset back.
		Frames(1);
		Assert.Equal(Vector3.zero, frog.child.localPosition);
		Assert.True(frog.ani["JumpFromWater"].enabled);
		Frames(60);
		Assert.True(frog.ani["AwaitLocal"].enabled);
		Frames(100);
		Assert.True(frog.ani["AwaitLocal"].enabled);
		go.SetActive(false);
		Assert.Equal(new Vector3(1.831609F, -1.529627F, -1.661295F), frog.child.localPosition);
	}

	[Fact]
	public void MonkeyFliesTwoSecondsAfterEachEnable()
	{
		GameObject go = Inactive("monkeyRoot");
		GameObject model = Inactive("monkey", go.transform);
		StartSceneMonkey monkey = go.AddComponent<StartSceneMonkey>();
		monkey.ani = Clips(model, 5, "fly");
		// The model stays hidden for 99 frames and appears on the 100th. Doing this twice shows
		// that the wait starts again on each enable.
		for (int round = 0; round < 2; round++)
		{
			go.SetActive(true);
			Frames(99);
			Assert.False(model.activeSelf);
			Frames(1);
			Assert.True(model.activeSelf);
			Assert.True(monkey.ani["fly"].enabled);
			go.SetActive(false);
			// The model is hidden by hand here so the next round starts from the same state.
			model.SetActive(false);
		}
	}

	[Fact]
	public void UIManagerShowsAndHidesWholePanels()
	{
		UIManager ui = new GameObject("UI").AddComponent<UIManager>();
		GameObject panel = Inactive("PausePanel");
		GameObject button = Inactive("Resume", panel.transform);
		// UIManager.self is checked only after a frame has run.
		Frames(1);
		Assert.Same(ui, UIManager.self);
		ui.ShowPanel(panel);
		Assert.True(panel.activeSelf && button.activeSelf);
		ui.HidePanel(panel);
		Assert.False(panel.activeSelf || button.activeSelf);
	}
}
