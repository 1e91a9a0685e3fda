/*
 * Moves this object straight toward the Hero-tagged object at speed units per second and damages
 * that object's HeroH when it enters this trigger.
 */
using UnityEngine;

public class EnemyFollow : MonoBehaviour
{
    public float speed;
    public int damage=1;
    private Transform target;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Hero").GetComponent<Transform>();
    }
    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        // The Hero is looked up again after each move, so a replaced Hero object is followed from
        // the next frame.
        target = GameObject.FindGameObjectWithTag("Hero").GetComponent<Transform>();
    }
    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
        HeroH player = hitInfo.GetComponent<HeroH>();
        if (player != null)
        {
            player.Takedam(damage);
        }
        Debug.Log(hitInfo.name);
    }
}
