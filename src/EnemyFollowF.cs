/*
 * Keeps a shooting enemy at a distance from the Hero: it approaches beyond stoppingDistance, holds
 * still between retrdistanse and stoppingDistance, and backs off when closer than retrdistanse.
 * Separately from movement, it spawns the projectile prefab whenever a countdown runs out.
 */
using UnityEngine;
public class EnemyFollowF : MonoBehaviour
{
    public float speed;
    public float stoppingDistance;
    private Transform target;
    private float timeBtwshots;
    public float starttimeBtwshots;

    public float retrdistanse;

    public GameObject projectile;
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Hero").GetComponent<Transform>();
        // The countdown starts full, so the first shot waits one whole interval.
        timeBtwshots = starttimeBtwshots;
    }

    void Update()
    {
        // With retrdistanse below stoppingDistance, a distance exactly equal to either threshold
        // matches no branch, and the enemy stays put.
        if (Vector2.Distance(transform.position, target.position) > stoppingDistance)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
        else if (Vector2.Distance(transform.position, target.position) < stoppingDistance && Vector2.Distance(transform.position, target.position) > retrdistanse)
        {
            transform.position = transform.position;
        }
       else if(Vector2.Distance(transform.position, target.position) < retrdistanse)
        {
            // A negative step makes MoveTowards move away from the target at the same speed.
            transform.position = Vector2.MoveTowards(transform.position, target.position, -speed * Time.deltaTime);
        }

            // With starttimeBtwshots 2, a shot fires about every 2 seconds; the reset drops any
            // overshoot below zero.
            if (timeBtwshots <= 0)
        {
            Instantiate(projectile, transform.position, Quaternion.identity);
            timeBtwshots = starttimeBtwshots;
        }
        else
        {
            timeBtwshots -= Time.deltaTime;
        }
    }
}
