/*
 * Tests for the water-scene parts: bobbing floats, boats, bombs, obstacles, effects, sounds,
 * scrolling textures and the mesh wave. Each test sets fields on an inactive object, activates it,
 * steps frames, and compares the result with the same curve or arithmetic the behaviour is
 * expected to use. Sine() and Clip() supply curves and clips, and Collider objects placed at the
 * same position stand in for touches.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaterPartTests : Scene
{
	[Fact]
	public void WaterWaveBobsOnItsCurveWithPhaseFromPosition()
	{
		GameObject go = Inactive("float");
		go.transform.localPosition = new Vector3(0.3f, 2, 0.2f);
		WaterWave w = go.AddComponent<WaterWave>();
		w.WaterClip = Sine();
		go.SetActive(true);
		Frames(10);
		// The expected phase of 0.5 equals 0.3 + 0.2, the x and z of the start position. The base
		// height is the starting local y of 2.
		Assert.Equal(w.WaterClip.Evaluate(Time.time + 0.5f) + 2, go.transform.localPosition.y, 4);

		go.SetActive(false);
		// Moving the object while it is disabled and enabling it again rebases the bobbing on the
		// new y of 5.
		go.transform.localPosition = new Vector3(0.3f, 5, 0.2f);
		go.SetActive(true);
		Frames(1);
		Assert.Equal(w.WaterClip.Evaluate(Time.time + 0.5f) + 5, go.transform.localPosition.y, 4);
	}

	[Fact]
	public void UIWaterWaveRepeatsEveryTwoSeconds()
	{
		GameObject go = Inactive("ui");
		UIWaterWave w = go.AddComponent<UIWaterWave>();
		w.WaterClip = new AnimationCurve(new Keyframe(0, 0), new Keyframe(4, 4));
		go.SetActive(true);
		Frames(125);
		// The curve rises linearly from 0 to 4, and the sampled time wraps every 2 seconds before
		// the value is halved.
		Assert.Equal(w.WaterClip.Evaluate(Time.time % 2) * 0.5f, go.transform.localPosition.y, 4);
		// Time is past 2 yet y is under 0.5, so the wrap took place. Unwrapped, the curve would
		// give at least 2 * 0.5 = 1.
		Assert.True(Time.time > 2 && go.transform.localPosition.y < 0.5f);
	}

	[Fact]
	public void GetCurveBuildsThePingpongSine()
	{
		WaterWave w = new GameObject("w").AddComponent<WaterWave>();
		w.GetCurve();
		// The curve peaks at 0.5 at time 0.25 and bottoms at -0.5 at 0.75.
		Assert.Equal(0.284f, w.WaterClip.Evaluate(0.4f), 3);
		Assert.Equal(0.5f, w.WaterClip.Evaluate(0.25f), 4);
		Assert.Equal(-0.5f, w.WaterClip.Evaluate(0.75f), 4);
		// The last two checks show the curve mirrored around 1 and around 0, as pingpong wrapping
		// does: 1.4 reads as 0.6 and -0.3 as 0.3.
		Assert.Equal(w.WaterClip.Evaluate(0.6f), w.WaterClip.Evaluate(1.4f), 4);
		Assert.Equal(w.WaterClip.Evaluate(0.3f), w.WaterClip.Evaluate(-0.3f), 4);
	}

	[Fact]
	public void BoatWaveBobsAndStepsThroughItsRotations()
	{
		GameObject go = Inactive("boat");
		go.transform.localPosition = new Vector3(0, 1, 0);
		BoatWave b = go.AddComponent<BoatWave>();
		b.Enabled = true;
		b.WaterClip = Sine();
		b.heigth = 0.5f;
		b.ifRotPingpong = true;
		// A RotSmooth of 1000 makes each rotation step complete at once, so exact angles can be
		// asserted.
		b.RotSmooth = 1000;
		b.Q = new[] { Quaternion.identity, Quaternion.LookRotation(new Vector3(1, 0, 0)) };
		go.SetActive(true);
		Frames(12, 0.025f);
		// The expected height is the curve at a tenth of the time, scaled by 0.1, plus the start y
		// of 1 and heigth 0.5, giving 1.5.
		Assert.Equal(b.WaterClip.Evaluate(Time.time * 0.1f) * 0.1f + 1.5f, go.transform.localPosition.y, 4);
		// After 12 steps of 0.025 the boat faces along +x, at 90 degrees. Eight steps later, with
		// pingpong on, it is back at 0.
		Assert.Equal(90, go.transform.localRotation.eulerAngles.y, 1);
		Frames(8, 0.025f);
		Assert.Equal(0, go.transform.localRotation.eulerAngles.y, 1);
	}

	[Fact]
	public void BoatWaveRootsSwitchItOnAndOff()
	{
		GameObject go = Inactive("boat");
		BoatWave b = go.AddComponent<BoatWave>();
		b.WaterClip = Sine();
		b.Root = new GameObject("root").transform;
		go.SetActive(true);
		// With Root at its default local position the wave is on, and moving Root off zero turns
		// it off.
		Frames(1);
		Assert.True(b.Enabled);
		b.Root.localPosition = new Vector3(0, 1, 0);
		Frames(1);
		Assert.False(b.Enabled);

		b.Root = null;
		b.Root2 = new GameObject("root2").transform;
		// Root2 tilted to look down and forward turns the wave on, and the identity rotation turns
		// it off.
		b.Root2.rotation = Quaternion.LookRotation(new Vector3(0, -1, 1));
		Frames(1);
		Assert.True(b.Enabled);
		b.Root2.rotation = Quaternion.identity;
		Frames(1);
		Assert.False(b.Enabled);
	}

	[Fact]
	public void BombExplodesOnTheFrameAfterATouchAndGoesBack()
	{
		GameObject prefabs = Inactive("prefabs");
		GameObject blast = Child("Blast", prefabs.transform);
		GameObject go = Inactive("bomb");
		go.transform.localPosition = new Vector3(5, 0, 0);
		go.AddComponent<Collider>();
		Bombs bomb = go.AddComponent<Bombs>();
		bomb.GetCurve();
		bomb.BombTemp = blast;
		go.SetActive(true);
		Frames(2);
		// The bob phase here comes from the x of 5.
		Assert.Equal(bomb.WaterClip.Evaluate(Time.time + 5) * 0.3f, go.transform.localPosition.y, 4);

		new GameObject("boat").AddComponent<Collider>().transform.position = go.transform.position;
		// On the frame of the touch the bomb is still active and no blast exists. The next frame
		// deactivates the bomb and places a Blast clone at the bomb's position.
		Frames(1);
		Assert.True(go.activeSelf);
		Assert.Null(GameObject.Find("Blast(Clone)"));
		Frames(1);
		Assert.False(go.activeSelf);
		Assert.Equal(go.transform.position, GameObject.Find("Blast(Clone)").transform.position);

		// BackPos restores the local position the bomb started from.
		bomb.BackPos();
		Assert.Equal(new Vector3(5, 0, 0), go.transform.localPosition);
	}

	[Fact]
	public void CombineMeshesMergesTheChildrenIntoTheParent()
	{
		GameObject parent = Inactive("parent");
		parent.transform.position = new Vector3(1, 0, 0);
		parent.AddComponent<CombineMeshes>();
		Material childMaterial = new Material();
		for (int i = 0; i < 2; i++)
		{
			GameObject child = Child("part" + i, parent.transform);
			child.transform.localPosition = new Vector3(0, 0, i + 1);
			child.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(0, 1, 0) } };
			child.AddComponent<MeshRenderer>().sharedMaterial = childMaterial;
		}
		parent.SetActive(true);
		Vector3[] merged = parent.GetComponent<MeshFilter>().mesh.vertices;
		// The merged vertices are the children's world positions: parent x 1 plus child z 1 and 2.
		// The parent is then moved to the origin while the children keep their world positions.
		Assert.Equal(new[] { new Vector3(1, 0, 1), new Vector3(1, 1, 1), new Vector3(1, 0, 2), new Vector3(1, 1, 2) }, merged);
		Assert.Equal(Vector3.zero, parent.transform.position);
		Assert.True(parent.transform.GetChild(1).position == new Vector3(1, 0, 2));
		// GetChildMaterial copies the shared child material onto the parent's renderer.
		parent.GetComponent<CombineMeshes>().GetChildMaterial();
		Assert.Same(childMaterial, parent.GetComponent<MeshRenderer>().material);
		Frames(1);
		// After a frame only the parent's MeshFilter remains.
		Assert.Single(parent.GetComponentsInChildren<MeshFilter>());
	}

	[Fact]
	public void EffectsRemoveThemselvesAfterTheirTime()
	{
		GameObject dead = Inactive("dead");
		dead.AddComponent<DeadTime>().deadTime = 0.5f;
		dead.SetActive(true);
		GameObject particles = new GameObject("particles");
		particles.AddComponent<DestoryParticles>().DestroyTime = 0.3f;
		// Five steps of 0.04 give 0.2 s, and both objects are alive. At 0.36 s the particles, with
		// a time of 0.3, are gone. At 0.52 s the dead object, with a time of 0.5, is gone too.
		Frames(5, 0.04f);
		Assert.True(dead && particles);
		Frames(4, 0.04f);
		Assert.True(dead);
		Assert.False(particles);
		Frames(4, 0.04f);
		Assert.False(dead);

		GameObject disabled = new GameObject("disabled");
		disabled.AddComponent<DestoryParticles>();
		Frames(1);
		// A DestoryParticles object with its default time is destroyed once it is deactivated.
		disabled.SetActive(false);
		Frames(1);
		Assert.False(disabled);
	}

	[Fact]
	public void ObstacleMotorMovesItsChildToPointBAndBack()
	{
		GameObject go = Inactive("fan");
		go.transform.position = new Vector3(0, 0, 10);
		ObstaclesMotor m = go.AddComponent<ObstaclesMotor>();
		m.child = new GameObject("blade").transform;
		m.PointB = new Vector3(0, 0, -2);
		// The large RoationSmooth makes the facing snap: 180 degrees while heading toward PointB
		// and 0 while heading back.
		m.RoationSmooth = 1000;
		go.SetActive(true);
		Frames(1);
		// The first frame moves the blade 0.06 from the fan's z of 10 toward PointB, which is
		// added to the start.
		Assert.Equal(new Vector3(0, 0, 9.94f), m.child.position);
		Assert.Equal(180, m.child.rotation.eulerAngles.y, 1);
		Frames(30);
		Assert.True(m.child.position.z < 8.3f);
		Assert.Equal(0, m.child.rotation.eulerAngles.y, 1);
		Frames(26);
		Assert.True(m.child.position.z > 9.7f);

		// When the fan becomes invisible, the blade returns to the fan's position on the next
		// frame.
		go.SendMessage("OnBecameInvisible");
		Frames(1);
		Assert.Equal(go.transform.position, m.child.position);
	}

	[Fact]
	public void ObstacleTriggerActsOnATouchAndResetsOnEnable()
	{
		GameObject go = Inactive("crab");
		go.transform.localPosition = new Vector3(2, 0, 0);
		go.AddComponent<Collider>();
		AudioSource source = go.AddComponent<AudioSource>();
		ObstaclesTrigger t = go.AddComponent<ObstaclesTrigger>();
		t.Self = Clips(go, 1, "Idle", "Act");
		t.anim_Idle = Clip("Idle");
		t.anim_Act = Clip("Act");
		t.Audios = new AudioClip { length = 1 };
		go.SetActive(true);
		Frames(2);
		Assert.True(t.Self["Idle"].enabled);
		Assert.False(source.isPlaying);

		new GameObject("boat").AddComponent<Collider>().transform.position = go.transform.position;
		// A touch starts the clip's sound and switches from Idle to Act, which plays to its end.
		Frames(60);
		Assert.True(source.isPlaying);
		Assert.True(t.Self["Act"].enabled);
		Assert.False(t.Self["Idle"].enabled);
		Assert.True(t.Self["Act"].normalizedTime >= 1);

		go.SetActive(false);
		go.transform.localPosition = Vector3.zero;
		// Re-enabling rewinds Act and restores the local position of (2,0,0) recorded at the first
		// enable. Idle resumes on the next frame.
		go.SetActive(true);
		Assert.Equal(0, t.Self["Act"].normalizedTime);
		Assert.Equal(new Vector3(2, 0, 0), go.transform.localPosition);
		Frames(1);
		Assert.True(t.Self["Idle"].enabled);
	}

	[Fact]
	public void OneShotSoundsPlayAtAPlaceAndGoAway()
	{
		AudioClip coin = new AudioClip { length = 0.1f };
		SampleAudios samples = new GameObject("audios").AddComponent<SampleAudios>();
		samples.Audio_Coin = coin;
		// PlayAudios spawns a "One shot audio" object at the given point, with the coin clip
		// playing under linear rolloff.
		samples.PlayAudios(new Vector3(1, 2, 3));
		GameObject shot = GameObject.Find("One shot audio");
		AudioSource source = shot.GetComponent<AudioSource>();
		Assert.Equal(new Vector3(1, 2, 3), shot.transform.position);
		Assert.Same(coin, source.clip);
		Assert.True(source.isPlaying);
		Assert.Equal(AudioRolloffMode.Linear, source.rolloffMode);

		AudioSource other = Inactive("crab").AddComponent<ObstaclesTrigger>().PlayAudioClip(coin, Vector3.zero, 0.5f);
		Assert.Equal(0.5f, other.volume);
		// Both one-shot objects are gone within 6 frames of the 0.1 s clip.
		Frames(6);
		Assert.False(shot);
		Assert.False(other);
	}

	[Fact]
	public void TextureScrollsAlongItsAxisWhileVisible()
	{
		GameObject go = Inactive("river");
		Renderer r = go.AddComponent<MeshRenderer>();
		TextureMotor m = go.AddComponent<TextureMotor>();
		m.Speed = 1;
		go.SetActive(true);
		Frames(30, 0.05f);
		Assert.Equal(0.5f, r.material.mainTextureOffset.x, 3);
		Assert.Equal(0, r.material.mainTextureOffset.y);

		// While the river is invisible the offset stays at 0.5.
		go.SendMessage("OnBecameInvisible");
		Frames(10, 0.05f);
		Assert.Equal(0.5f, r.material.mainTextureOffset.x, 3);
		go.SendMessage("OnBecameVisible");
		// With XY the offset moves on both axes. y starts from 0, so after ten steps it reads 0.5
		// while x reaches 1.
		m.TexDir = texDirs.XY;
		Frames(10, 0.05f);
		Assert.True(r.material.mainTextureOffset == new Vector2(1, 0.5f));
	}

	[Fact]
	public void WaveRaisesTheVerticesByTheControlCurvesOnEvenFrames()
	{
		Frames(1);
		GameObject water = Inactive("water");
		Mesh mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(1, 0, 0) }, uv = new[] { new Vector2(0, 0), new Vector2(0, 0.5f) }, colors = new[] { new Color(1, 1, 1, 1), new Color(1, 1, 1, 0.5f) } };
		water.AddComponent<MeshFilter>().sharedMesh = mesh;
		Wave wave = water.AddComponent<Wave>();
		wave.Enabled = true;
		water.SetActive(true);
		Frames(2);
		// Without a Control object the vertices stay where they are.
		Assert.Equal(Vector3.zero, mesh.vertices[0]);

		GameObject control = Inactive("Control");
		Wave_Curve c = control.AddComponent<Wave_Curve>();
		c.Curve1 = c.Curve2 = c.Curve3 = c.Curve_H = Sine();
		c.IfVc = true;
		control.SetActive(true);
		Frames(4);
		float t = wave.wavetime;
		float expected = (c.Curve1.Evaluate(t * 1.5f + 0.5f) * c.Curve2.Evaluate(t * 0.75f + 0.5f) + c.Curve3.Evaluate(t * 0.15f + 0.15f) + c.Curve_H.Evaluate(1 + t * 0.2f)) * 0.5f;
		// wavetime follows the frame count: t * 50, rounded, equals frameCount - 1.
		Assert.Equal(Time.frameCount - 1, Mathf.FloorToInt(t * 50 + 0.5f));
		// Vertex 1 gets the sum of the curve terms, scaled by 0.5.
		Assert.Equal(expected, mesh.vertices[1].y, 4);

		water.transform.position = new Vector3(0, 3, 0);
		c.BodyCol = new GameObject("body").AddComponent<Collider>();
		c.BodyCol.transform.position = new Vector3(1, 3, 0);
		c.BodyCol.transform.localScale = new Vector3(0.5f, 10, 0.5f);
		// The body sits over vertex 1 at x 1, so waterH is that vertex's wave height plus the
		// water's y of 3.
		wave.BoatWave();
		Assert.Equal(expected + 3, c.waterH, 4);
	}
}
