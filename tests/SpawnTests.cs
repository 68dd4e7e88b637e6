/*
 * Tests pooled spawning. SpawnManager holds one prefab per SpawnType and hands out inactive
 * objects, reusing returned ones before it clones new ones. ObjectSpawn places its objects one per
 * frame from stored positions, rotations and scales under its own transform, and hands them back
 * to the pool on DestroySpawn. MoveObjectSpawn first collects its children into stored transforms
 * and ObstaclesMotor settings, then spawns motor prefabs with those settings restored. Prefabs are
 * children of an inactive holder, so the templates themselves never run.
 */
using UnityEngine;
using Xunit;

public class SpawnTests : Scene
{
	static SpawnManager Pool(SpawnType type, GameObject prefab)
	{
		SpawnManager pool = new GameObject("SpawnManager").AddComponent<SpawnManager>();
		// The array has one slot per SpawnType, indexed by the enum value, and only the tested
		// type is filled.
		pool.prefabs = new GameObject[6];
		pool.prefabs[(int)type] = prefab;
		return pool;
	}

	[Fact]
	public void ObjectSpawnPlacesOneObjectAFrameAndPutsThemBack()
	{
		GameObject coin = Child("coin", Inactive("prefabs").transform);
		// The prefab is scaled to 3 so the test can see that spawned objects are reset to unit
		// scale when objScale is empty.
		coin.transform.localScale = new Vector3(3, 3, 3);
		SpawnManager pool = Pool(SpawnType.Coin, coin);
		ObjectSpawn spawn = new GameObject("spawn").AddComponent<ObjectSpawn>();
		spawn.transform.position = new Vector3(10, 0, 0);
		spawn.type = SpawnType.Coin;
		spawn.objPosition = new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0) };
		spawn.objRotation = new[] { Quaternion.identity, Quaternion.LookRotation(new Vector3(1, 0, 0)) };
		spawn.objScale = new Vector3[0];
		spawn.CreateObject();
		// CreateObject places one object per frame, so the second slot is still empty until a
		// frame passes.
		Assert.Null(spawn.objects[1]);
		Frames(1);
		GameObject second = spawn.objects[1];
		Assert.True(second.activeSelf);
		Assert.Same(spawn.transform, second.transform.parent);
		// The world position is the spawner's (10,0,0) plus the stored (2,0,0), giving (12,0,0).
		// Looking along +x is a yaw of 90 degrees.
		Assert.True(second.transform.position == new Vector3(12, 0, 0));
		Assert.Equal(90, second.transform.rotation.eulerAngles.y, 1);
		Assert.Equal(Vector3.one, second.transform.localScale);

		spawn.DestroySpawn();
		Frames(2);
		Assert.False(spawn.objects[0].activeSelf || second.activeSelf);
		// The pool returns the most recently put-back object first. Once it is empty, it clones a
		// new inactive object rather than handing out the prefab.
		Assert.Same(second, pool.GetSpawnObject(SpawnType.Coin));
		Assert.Same(spawn.objects[0], pool.GetSpawnObject(SpawnType.Coin));
		GameObject made = pool.GetSpawnObject(SpawnType.Coin);
		Assert.False(made.activeSelf);
		Assert.NotSame(coin, made);
	}

	[Fact]
	public void MoveObjectSpawnStoresItsChildrenAndSpawnsThemWithTheirMotors()
	{
		GameObject fan = Child("fan", Inactive("prefabs").transform);
		fan.AddComponent<ObstaclesMotor>().child = Child("blade", fan.transform).transform;
		Pool(SpawnType.ObstaclesMotor, fan);
		MoveObjectSpawn spawn = new GameObject("spawn").AddComponent<MoveObjectSpawn>();
		spawn.type = SpawnType.ObstaclesMotor;
		GameObject plain = Child("plain", spawn.transform);
		plain.transform.localPosition = new Vector3(0, 0, 4);
		GameObject moving = Inactive("moving", spawn.transform);
		moving.transform.localScale = new Vector3(2, 2, 2);
		ObstaclesMotor motor = moving.AddComponent<ObstaclesMotor>();
		motor.Speed = 7;
		motor.PointB = new Vector3(0, 0, -5);
		motor.MinDis = 0.5f;
		// GetObjectTransform removes the children after recording them. The plain child, which has
		// no motor, gets a default speed of 3.
		spawn.SendMessage("GetObjectTransform");
		Assert.Equal(0, spawn.transform.childCount);
		Assert.Equal(2, spawn.objAttribute.Length);
		Assert.Equal(3, spawn.objAttribute[0].Speed);
		Assert.Equal(7, spawn.objAttribute[1].Speed);

		spawn.CreateObject();
		Frames(1);
		ObstaclesMotor first = spawn.objects[0].GetComponent<ObstaclesMotor>();
		ObstaclesMotor second = spawn.objects[1].GetComponent<ObstaclesMotor>();
		Assert.Equal(new Vector3(0, 0, 4), first.transform.localPosition);
		Assert.Equal(new Vector3(2, 2, 2), second.transform.localScale);
		Assert.Equal(7, second.Speed);
		Assert.Equal(new Vector3(0, 0, -5), second.PointB);
		Assert.Equal(0.5f, second.MinDis);
		Assert.Equal(new Vector3(0, 0, 2), first.PointA);
		Near(new Vector3(0, 0, 3.94f), first.child.position);
		// The second blade starts at the origin and has moved after one more frame.
		Assert.Equal(Vector3.zero, second.child.position);
		Frames(1);
		Near(new Vector3(0, 0, -0.14f), second.child.position);
	}
}
