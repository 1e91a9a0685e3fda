/*
 * Unlike the other enemy health types, this one detects hits itself. A Bull-tagged collider
 * entering its trigger is destroyed, costs one health and triggers the blink material. At zero
 * health it adds to the Score, spawns the Explosion1 resource, hides itself and, after three
 * seconds, replaces itself with the en resource at the same position.
 */
using UnityEngine;

public class EnemySpider : MonoBehaviour
{
    public int health;
    Material matblink;
    Material def;
    SpriteRenderer SpR;
    Object explosion, enemyRef;
    Score score;

    private void Start()
    {
        SpR = GetComponent<SpriteRenderer>();
        matblink = Resources.Load("EnemyBlink", typeof(Material)) as Material;
        def = SpR.material;
        explosion = Resources.Load("Explosion1");
        enemyRef = Resources.Load("en");
        score = FindObjectOfType<Score>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Colliders with any other tag are ignored completely.
        if (collision.CompareTag("Bull"))
        {
            Destroy(collision.gameObject);
            // Each hit costs exactly one health; the bullet's damage value is never read.
            health--;
            SpR.material = matblink;
        
        if (health <= 0)
        {
                score.Kill();
                Die();
        }
        else
        {
            // The material is restored 0.07 seconds later only if the spider is still alive.
            Invoke("Resetmaterial", .07f);
        }
        }

    }
    void Resetmaterial()
    {
        SpR.material = def;
    }
    void Die()
    {
        GameObject boom = (GameObject)Instantiate(explosion);
        boom.transform.position = transform.position;
        gameObject.SetActive(false);
        Invoke("Respawn", 3);

    }
    void Respawn()
    {
        GameObject main = (GameObject)Instantiate(enemyRef);
        main.transform.position = transform.position;
        Destroy(this.gameObject);
    }

    
}
