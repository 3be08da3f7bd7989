using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("FPS system/Weapon System/WeaponScript")]
public class WeaponScript : MonoBehaviour
{
    public float range;

    public float fireRate;

    public bool rocketLauncher;

    [HideInInspector]
    public bool aimed;

    private bool ready;

    private float nextFireTime;

    public WeaponScript()
    {
        range = 200f;
        fireRate = 0.25f;
    }

    public virtual void selectWeapon()
    {
        ready = true;
    }

    public virtual void deselectWeapon()
    {
        ready = false;
        aimed = false;
    }

    public virtual void Zoom()
    {
        aimed = !aimed;
    }

    public virtual void DisableZoom()
    {
        aimed = false;
    }

    // Called by WeaponManager every frame while the shoot button is held; fires once each fireRate
    // seconds of game time.
    public virtual void Shoot()
    {
        if (!ready || Time.time < nextFireTime)
        {
            return;
        }
        nextFireTime = Time.time + fireRate;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
        {
            // ApplyDamageToRoot picks head, body or legs by its tag; only a rocket kills the tank.
            GameObject target = hit.collider.gameObject;
            target.SendMessage(rocketLauncher ? "GetDamageByRocket" : "GetDamage", SendMessageOptions.DontRequireReceiver);
            target.SendMessage("AddHealth", SendMessageOptions.DontRequireReceiver);
        }
    }
}
