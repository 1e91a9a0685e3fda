/*
 * Moves this object toward the Hero-tagged object at speed units per second, looking up the target
 * again each frame after moving.
 */
using UnityEngine;

public class Follow2 : MonoBehaviour
{
    public float speed;
    private Transform target;
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Hero").GetComponent<Transform>();
    }
    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        target = GameObject.FindGameObjectWithTag("Hero").GetComponent<Transform>();
    }
}
