/*
 * Tracks an enemy's health and swaps in the EnemyBlink material on each hit. When health reaches
 * zero it adds a kill to the shared Score, spawns an explosion, hides itself and, after three
 * seconds, spawns a new copy of the Enemy3 resource in its place. Start must run before Takedam,
 * since it sets SpR and score.
 */
using UnityEngine;

public class EnemyFigh : MonoBehaviour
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
        enemyRef = Resources.Load("Enemy3");
        score = FindObjectOfType<Score>();
    }

    public void Takedam(int damage)
    {
        // Health can go below zero, and any value at or below zero counts as death; health 3 with
        // damage 2 dies on the second hit.
        health -= damage;
        SpR.material = matblink;
        if (health <= 0)
        {
            score.Kill();
            Die();
        }
        else
        {
            // The blink material is reverted after 0.07 seconds only on a hit the enemy survives.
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
        // The new copy is placed where this one was, and only then is this instance destroyed.
        GameObject main = (GameObject)Instantiate(enemyRef);
        main.transform.position = transform.position;
        Destroy(this.gameObject);
    }
}
