/*
 * Moves a bullet along its local right axis each frame. On trigger contact it damages any of three
 * enemy health components found on the hit object, and it removes itself when it touches a Wall or
 * Enemy tag.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    public int damage=1;


    private void Update()
    {
        transform.Translate(Vector2.right *speed* Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
        Debug.Log(hitInfo.name);
        EnemyAll enemyall=hitInfo.GetComponent<EnemyAll>();
        EnemySper enemyspeed = hitInfo.GetComponent<EnemySper>();
        EnemyFigh enemyfigh = hitInfo.GetComponent<EnemyFigh>();
        // Each component is checked on its own, so an object carrying several of these types takes
        // damage from each of them.
        if (enemyall != null)
        {
            enemyall.Takedam(damage);
        }
        if (enemyfigh != null)
        {
            enemyfigh.Takedam(damage);
        }
        if (enemyspeed != null)
        {
            enemyspeed.Takedam(damage);
        }
        // Objects tagged neither Wall nor Enemy leave the bullet alive, and it keeps flying
        // through them.
        if (hitInfo.tag == "Wall")
        {
            Destroy(this.gameObject);
        }
        if (hitInfo.tag == "Enemy")
        {
            Destroy(this.gameObject);
        }
    }
}
