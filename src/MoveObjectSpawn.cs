/*
 * Rebuilds a set of pooled obstacles under this transform from stored layouts, one per frame, and
 * copies each layout's motor settings onto the obstacle's ObstaclesMotor. On teardown the same
 * objects array is walked to hand each one back to the pool, also one per frame. Layouts are
 * captured in the editor from the current children, which are then deleted, so afterwards the
 * layout lives only in the serialized array. DestroySpawn does nothing until CreateObject has
 * filled objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Stored layout for one spawned obstacle: its transform plus the motor settings copied onto
/// ObstaclesMotor.
/// </summary>
[System.Serializable]
public class ObstacleMotorAttribute
{
    /// <summary>
    /// Local transform values, applied after the spawned object is parented to the spawner.
    /// </summary>
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    public Quaternion localRotation = Quaternion.identity;
    /// <summary>
    /// The lowercase and capitalized point pairs are stored and copied separately, each onto the
    /// same-named ObstaclesMotor field; only the capitalized pair has non-zero defaults.
    /// </summary>
    public Vector3 pointA;
    public Vector3 pointB;

    public Vector3 PointA = new Vector3(0, 0, 2);
    public Vector3 PointB = new Vector3(0, 0, -2);
    public float Speed = 3;
    public float MinDis = 0.2f;
    public float RoationSmooth = 5;
}
public class MoveObjectSpawn : MonoBehaviour {

    /// <summary>
    /// Pool category passed to SpawnManager.GetSpawnObject for every slot.
    /// </summary>
    public SpawnType type;
    public ObstacleMotorAttribute[] objAttribute;

    /// <summary>
    /// Filled slot by slot while InitObject runs and walked by DestroySpawnCoroutine.
    /// </summary>
    public GameObject[] objects;
    public void CreateObject()
    {
        // Cleared first so that with no layouts it stays null and DestroySpawn skips teardown.
        objects = null;
        if (objAttribute.Length > 0)
        {
            objects = new GameObject[objAttribute.Length];
            StartCoroutine("InitObject");
        }
    }

    IEnumerator InitObject()
    {
        for (int i = 0; i < objAttribute.Length; i++)
        {
            GameObject obj = SpawnManager.instance.GetSpawnObject(type);
            // Parent is set before the local values so they are relative to this spawner.
            obj.transform.parent = transform;
            obj.transform.localPosition = objAttribute[i].localPosition;
            obj.transform.localRotation = objAttribute[i].localRotation;
            obj.transform.localScale = objAttribute[i].localScale;
            objects[i] = obj;
            // An obstacle without a motor keeps only its transform.
            ObstaclesMotor obstacleMotor = obj.GetComponent<ObstaclesMotor>();
            if (obstacleMotor != null)
            {
                obstacleMotor.PointA = objAttribute[i].PointA;
                obstacleMotor.pointA = objAttribute[i].pointA;
                obstacleMotor.PointB = objAttribute[i].PointB;
                obstacleMotor.pointB = objAttribute[i].pointB;
                obstacleMotor.Speed =  objAttribute[i].Speed;
                obstacleMotor.MinDis = objAttribute[i].MinDis;
                obstacleMotor.RoationSmooth = objAttribute[i].RoationSmooth;
            }
            // Activated only after its transform and motor settings are in place.
            obj.SetActive(true);
            // One object per frame, so three layouts take three frames to appear.
            yield return 1;
        }
    }

    public void DestroySpawn()
    {
        if (SpawnManager.instance != null && objects != null)
        {
            // Stops the spawn, then returns every slot to the pool, one per frame. A slot the spawn
            // had not reached yet is still null when handed back.
            StopAllCoroutines();
            StartCoroutine("DestroySpawnCoroutine");
        }
    }

    IEnumerator DestroySpawnCoroutine()
    {
        for (int i = 0; i < objects.Length; i++)
        {
            SpawnManager.instance.PutbackSpawnObject(objects[i]);
            yield return 1;
        }
    }
    /// <summary>
    /// Editor-only capture that records each child's transform and motor settings, then deletes all
    /// the children.
    /// </summary>
    [ContextMenu("GetObjectTransform")]
    void GetObjectTransform()
    {
        int count = transform.childCount;

        // Replaces the whole array, discarding any earlier layouts.
        objAttribute = new ObstacleMotorAttribute[count];

        for (int i = 0; i < count; i++)
        {
            Transform child = transform.GetChild(i);
            objAttribute[i] = new ObstacleMotorAttribute();
            objAttribute[i].localPosition = child.localPosition;
            objAttribute[i].localRotation = child.localRotation;
            objAttribute[i].localScale = child.localScale;
            ObstaclesMotor obstacleMotor = child.gameObject.GetComponent<ObstaclesMotor>();
            if (obstacleMotor != null)
            {
                objAttribute[i].PointA = obstacleMotor.PointA;
                objAttribute[i].pointA = obstacleMotor.pointA ;
                objAttribute[i].PointB = obstacleMotor.PointB;
                objAttribute[i].pointB = obstacleMotor.pointB;
                Debug.Log(obstacleMotor.Speed);
                objAttribute[i].Speed = obstacleMotor.Speed;
                objAttribute[i].MinDis = obstacleMotor.MinDis;
                objAttribute[i].RoationSmooth = obstacleMotor.RoationSmooth;

            }
        }

        // Index 0 is removed each pass because DestroyImmediate shrinks childCount at once;
        // stepping by index would skip children.
        while (transform.childCount > 0)
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }

    }
}
