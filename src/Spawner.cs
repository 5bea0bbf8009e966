/*
 * While enabled, spawns one randomly chosen prefab after each random delay between minRange and
 * maxRange, shifted by the spawner's position.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public SpawnableObjects[] objects;
    public float minRange = 1f;
    public float maxRange = 2f;

    [System.Serializable]
    public struct SpawnableObjects
    {
        public GameObject mygameObj;
        [Range(0f,1f)]
        public float SpawnChance;
    }

    public void OnEnable()
    {
        Invoke(nameof(SpawnObject), Random.Range(minRange, maxRange));
    }

    public void OnDisable()
    {
        CancelInvoke();
    }

    void SpawnObject()
    {
        // Each chance is subtracted in turn until val falls below one: with chances 0.5 and 0.3,
        // val 0.6 picks the second, and a val above their sum spawns nothing.
        var val = Random.value;

        foreach (SpawnableObjects spawnableObjects in objects)
        {
            if (val < spawnableObjects.SpawnChance)
            {
                GameObject Obj = Instantiate(spawnableObjects.mygameObj);
                Obj.transform.position += transform.position;
                break;
            }
            val -= spawnableObjects.SpawnChance;
        }

        Invoke(nameof(SpawnObject), Random.Range(minRange, maxRange));
    }
}
