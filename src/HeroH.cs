/*
 * Holds the player's health; once damage brings it to zero or below, the hero is destroyed and the
 * scene at build index 0 is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HeroH : MonoBehaviour
{
    public int health;
    public void Takedam(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            Die();
            
        }

    }
    void Die()
    {
        Destroy(this.gameObject);
        SceneManager.LoadScene(0);
    }
}
