/*
 * Spawns one random prefab from objects at this position; the int Random.Range upper bound is
 * exclusive.
 */
using UnityEngine;

public class Map : MonoBehaviour
{

   public GameObject[] objects;
  

    void Start()
    {
        int roomIndex = Random.Range(0, objects.Length);
        Instantiate(objects[roomIndex], transform.position, Quaternion.identity);
       
    }

    
}
