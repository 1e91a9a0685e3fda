/*
 * Tracks an enemy's health and swaps in the EnemyBlink material on each hit. When health reaches
 * zero it adds a kill to the shared Score, spawns an explosion, hides itself and, after three
 * seconds, spawns a new copy of the Enemy2 resource at its position. Start must run before
 * Takedam, since it sets SpR and score.
 */
using UnityEngine;

public class EnemySper : MonoBehaviour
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
        explosion = Resources.Load("Explosion");
        enemyRef = Resources.Load("Enemy2");
        score = FindObjectOfType<Score>();
    }

    public void Takedam(int damage)
    {
        // Health may go negative; any result at or below zero triggers death, so health 1 dies to
        // a single hit of any damage.
        health -= damage;
        SpR.material = matblink;
        if (health <= 0)
        {
            score.Kill();
            Die();
        }
        else
        {
            // The original material comes back after 0.07 seconds, but only when the enemy
            // survives.
            Invoke("Resetmaterial", .07f);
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
        // The copy inherits this object's position before this instance is destroyed.
        GameObject main = (GameObject)Instantiate(enemyRef);
        main.transform.position = transform.position;
        Destroy(this.gameObject);
    }
}
