/*
 * Deals its damage to any HeroH entering this trigger and stays in place, so it hits again on
 * every new entry.
 */
using UnityEngine;

public class Hit : MonoBehaviour
{
    public int damage=1;
    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
        HeroH player = hitInfo.GetComponent<HeroH>();
        if (player != null) {
            player.Takedam(damage);
        }
        Debug.Log(hitInfo.name);
    }
}
