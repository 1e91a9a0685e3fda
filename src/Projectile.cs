/*
 * An enemy shot that moves toward the Hero each frame and damages any HeroH it touches. It
 * destroys itself when it reaches the Hero's position stored at spawn, or on touching a Hero- or
 * Wall-tagged object.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float speed;
    private Transform player;
    public int damage=1;
    Vector2 target;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Hero").transform;
        // target fixes the Hero position at spawn and is used only for the end check; movement
        // follows the live player position.
        target = new Vector2 (player.position.x, player.position.y);
    }
    public void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position,player.position,speed*Time.deltaTime);
        // The comparison is exact; MoveTowards returns its goal once within one step, so this
        // matches only when the Hero currently stands at the stored spot.
        if (transform.position.x == target.x && transform.position.y == target.y)
        {
            DestroyProjectile();
        }
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        // This local player shadows the field but refers to the touched object's HeroH.
        HeroH player = other.GetComponent<HeroH>();
        if (player != null)
        {
            player.Takedam(damage);
        }
        Debug.Log(other.name);
        if (other.CompareTag("Hero"))
        {
            DestroyProjectile();
        }
        Debug.Log(other.name);
        if (other.CompareTag("Wall"))
        {
            DestroyProjectile();
        }
    }
   
    void DestroyProjectile()
    {
        
            Destroy(gameObject);
        
    }
}
