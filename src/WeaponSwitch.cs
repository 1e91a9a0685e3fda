/*
 * Treats each child of this object as one weapon and activates only the child whose order matches
 * weaponSw. The scroll wheel steps the index with wraparound, and keys 1 to 3 jump straight to a
 * slot if that many children exist. SelectWeapon runs at start and afterwards only when the index
 * changes.
 */
using UnityEngine;

public class WeaponSwitch : MonoBehaviour
{
    public int weaponSw;

    private void Start()
    {

        SelectWeapon();
    }

    private void Update()
    {
        // Keeping the old index lets SelectWeapon run only on a real change instead of every
        // frame.
        int previousWeapon = weaponSw;
        if (Input.GetAxis("Mouse ScrollWheel") > 0f )// scroll up
        {
            // Scrolling up past the last child wraps to 0; with 3 children, index 2 becomes 0.
            if (weaponSw >= transform.childCount - 1)
            {
                weaponSw = 0;

            }
            else
            {
                weaponSw++;

            }
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0f)// scroll down
        {
            // Scrolling down from 0 wraps to the last child, childCount - 1.
            if (weaponSw <= 0)
            {
                weaponSw = transform.childCount - 1;

            }
            else
            {
                weaponSw--;

            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Key 1 has no child-count check, unlike keys 2 and 3, since slot 0 is the first
            // child.
            weaponSw = 0;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2) && transform.childCount >= 2)
        {
            weaponSw = 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha3) && transform.childCount >= 3)
        {
            weaponSw = 2;
        }

        if (previousWeapon != weaponSw)
        {
            SelectWeapon();
        }
    }

    private void SelectWeapon()
    {
        int i = 0;

        // Children are visited in hierarchy order, so the index counts siblings from the top; a
        // weaponSw at or beyond the child count leaves every weapon inactive.
        foreach (Transform weapon in transform)
        {
            if (i == weaponSw)
            {
                weapon.gameObject.SetActive(true);
            }
            else
            {
                weapon.gameObject.SetActive(false);
            }
            i++;


        }
    }
}
