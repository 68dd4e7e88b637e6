/*
 * Spawns pooled objects of one type under this transform, one per frame, from parallel arrays of
 * local position, rotation and scale, and returns them to the pool one per frame on teardown.
 * objRotation needs an entry for every position. objScale is optional: when it is null or empty
 * every object gets unit scale, otherwise it also needs an entry per position. The editor capture
 * fills all three arrays from the current children and then deletes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ObjectSpawn : MonoBehaviour {

    public SpawnType type;
    public Vector3[] objPosition;
    public Quaternion[] objRotation;
    public Vector3[] objScale;

    public GameObject[] objects;
    public void CreateObject()
    {
        objects = null;
        // The position array alone sets the object count.
        if (objPosition.Length > 0)
        {
            objects = new GameObject[objPosition.Length];
            StartCoroutine("InitObject");
        }
    }

    IEnumerator InitObject()
    {
        for (int i = 0; i < objPosition.Length; i++)
        {
            GameObject obj = SpawnManager.instance.GetSpawnObject(type);
            obj.transform.parent = transform;
            obj.transform.localPosition = objPosition[i];
            obj.transform.localRotation = objRotation[i];
            // An empty or missing scale array means unit scale for all objects.
            if (objScale != null && objScale.Length > 0)
            {
                obj.transform.localScale = objScale[i];
            }
            else
            {
                obj.transform.localScale = Vector3.one;
            }
            objects[i] = obj;
            obj.SetActive(true);
            yield return 1;
        }
    }

    public void DestroySpawn()
    {
        if (SpawnManager.instance != null && objects != null)
        {
            // Halts any spawn still running before the objects are handed back.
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
    [ContextMenu("GetObjectTransform")]
    void GetObjectTransform()
    {
        int count = transform.childCount;

        objPosition = new Vector3[count];
        objRotation = new Quaternion[count];
        objScale = new Vector3[count];
        for (int i = 0; i < count; i++)
        {
            objPosition[i] = transform.GetChild(i).localPosition;
            objRotation[i] = transform.GetChild(i).localRotation;
            objScale[i] = transform.GetChild(i).localScale;
        }

        // Index 0 is removed each pass because DestroyImmediate shrinks childCount at once.
        while (transform.childCount > 0)
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }

    }
}
