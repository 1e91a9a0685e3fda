/*
 * Turns the weapon each frame to face the mouse cursor in world space and fires the bullet prefab
 * from shotDir while the left button is held, at a rate capped by startTime. On any trigger
 * contact it damages an EnemyAll if present and destroys itself.
 */
using UnityEngine;

public class WeaponF : MonoBehaviour
{
    public float offset;
    public GameObject bullet;
    public Transform shotDir;
    private float timeBtwShots;
    public float startTime;

    public void Update()
    {
        Vector3 difference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        // Atan2 gives the angle from the +x axis in radians; a cursor straight above gives 90
        // degrees, then offset is added.
        float rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rotZ + offset);
        
            // The countdown runs only while above zero; once ready it waits without counting until
            // the button is pressed, so the first shot fires at once.
            if (timeBtwShots <= 0)
            {
                if (Input.GetMouseButton(0))
                {
                    Instantiate(bullet, shotDir.position, transform.rotation);
                    timeBtwShots = startTime;
                }

            }
            else
            {
                timeBtwShots -= Time.deltaTime;
            }
        
    }   
    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
        EnemyAll enemyall= hitInfo.GetComponent<EnemyAll>();
        if (enemyall != null)
        {
            enemyall.Takedam(1);
        }
        Destroy(gameObject);
    }
}
