/*
 * Lets a player cycle through a list of weapon objects and shows one of two joystick layouts, one
 * for aimed play and one for unaimed play. Awake hides every child and every listed weapon, then
 * activates the weapon at index. ChangeWeapon moves index forward with wraparound and runs the
 * timed SwitchWeapons coroutine, while SelectedWeaponUpdate jumps straight to a given index. Shoot
 * and StopShoot set a flag that Update turns into a Shoot call on the selected weapon every frame.
 * The chosen index is saved to PlayerPrefs under "SelectedWeaponOfPlayer".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[AddComponentMenu("FPS system/Weapon System/WeaponManager")]
[RequireComponent(typeof(AudioSource))]
public class WeaponManager : MonoBehaviour
{
    public List<WeaponScript> allWeapons;

    public float SwitchTime;

    [HideInInspector]
    public WeaponScript SelectedWeapon;

    public GameObject joystickWithZoom;

    public GameObject joystickWithOutZoom;

    public bool shoot;

    /// <summary>
    /// Holds a boxed Time.timeScale, which Update compares by value through RuntimeServices to
    /// notice when the time scale changes.
    /// </summary>
    public object lastTimeScale;

    public int index;

    public AudioClip takeInAudio;

    private GameObject defaultPrimaryWeap;

    private GameObject defaultSecondaryWeap;

    /// <summary>
    /// False from the start of SwitchWeapons until its end, so ChangeWeapon calls made during the
    /// wait return early.
    /// </summary>
    private bool canSwitch;

    /// <summary>
    /// The layout Update shows again when the time scale returns to 1.
    /// </summary>
    public GameObject lastSelectedJoyStick;

    public WeaponManager()
    {
        SwitchTime = 0.5f;
    }

    public virtual void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActiveRecursively(false);
        }
        for (int i = 0; i < allWeapons.Count; i++)
        {
            allWeapons[i].gameObject.SetActiveRecursively(false);
        }
        // index must already be a valid position in allWeapons; an empty list makes this lookup
        // throw.
        TakeFirstWeapon(allWeapons[index].gameObject);
        lastTimeScale = Time.timeScale;
        shoot = false;
    }

    public virtual void Update()
    {
        // While time is nearly stopped, joysticks are not toggled and nothing fires, but shoot
        // keeps its value, so firing continues once time resumes.
        if (Time.timeScale < 0.01f)
        {
            return;
        }
        // Acts only when the scale changes: exactly 1 shows the remembered joystick, and any other
        // value, such as 0.5, hides it.
        if (!RuntimeServices.EqualityOperator(lastTimeScale, Time.timeScale))
        {
            lastTimeScale = Time.timeScale;
            if (Time.timeScale == 1)
            {
                lastSelectedJoyStick.SetActive(true);
            }
            else
            {
                lastSelectedJoyStick.SetActive(false);
            }
        }
        // Reassigned every frame so that SelectedWeapon follows any change to index.
        SelectedWeapon = allWeapons[index];
        if (shoot)
        {
            SelectedWeapon.Shoot();
        }
    }

    public virtual void TakeFirstWeapon(GameObject nextWeapon)
    {
        audio.clip = takeInAudio;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            audio.Play();
        }
        nextWeapon.SetActiveRecursively(true);
        nextWeapon.SendMessage("selectWeapon");
        canSwitch = true;
        lastSelectedJoyStick = joystickWithOutZoom;
    }

    public virtual void ChangeWeapon()
    {
        // This runs before the canSwitch check, so aiming is dropped even when the switch itself
        // is blocked.
        if (SelectedWeapon.aimed)
        {
            Zoom();
        }
        if (!canSwitch)
        {
            return;
        }
        // With 3 weapons, index 0 goes to 1 and index 1 goes to 2, while index 2 takes the else
        // branch and wraps to 0.
        if (index < allWeapons.Count - 1)
        {
            StartCoroutine(SwitchWeapons(allWeapons[index].gameObject, allWeapons[index + 1].gameObject));
            index++;
        }
        else
        {
            StartCoroutine(SwitchWeapons(allWeapons[allWeapons.Count - 1].gameObject, allWeapons[0].gameObject));
            index = 0;
        }
        PlayerPrefs.SetInt("SelectedWeaponOfPlayer", index);
    }

    public virtual void Shoot()
    {
        shoot = true;
    }

    public virtual void StopShoot()
    {
        shoot = false;
    }

    public virtual void DisableZoom()
    {
        Debug.Log("DisableZoom 0f weaponManager");
        joystickWithZoom.SetActive(false);
        joystickWithOutZoom.SetActive(true);
        lastSelectedJoyStick = joystickWithOutZoom;
        SelectedWeapon.DisableZoom();
    }

    public virtual void SelectedWeaponUpdate(int i)
    {
        // The outgoing weapon leaves aim before the swap; unlike Zoom, this does not update
        // lastSelectedJoyStick.
        if (SelectedWeapon.aimed)
        {
            joystickWithZoom.SetActive(false);
            joystickWithOutZoom.SetActive(true);
            SelectedWeapon.Zoom();
        }
        GameObject currentWeapon = allWeapons[index].gameObject;
        GameObject nextWeapon = allWeapons[i].gameObject;
        index = i;
        PlayerPrefs.SetInt("SelectedWeaponOfPlayer", index);
        // deselectWeapon is sent only if the weapon is active; either way, the weapon is then
        // deactivated.
        if (currentWeapon.active)
        {
            currentWeapon.SendMessage("deselectWeapon");
        }
        currentWeapon.SetActiveRecursively(false);
        nextWeapon.SetActiveRecursively(true);
        nextWeapon.SendMessage("selectWeapon");
        SelectedWeapon = allWeapons[index];
        // This needs an object tagged GamePlayController to exist; DontRequireReceiver only covers
        // the case where that object has no handler.
        GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("UpdateSoundSettings", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Zoom()
    {
        // The layout follows the aim state from before the weapon's Zoom call: if aimed, aim is
        // being left, so the unzoomed joystick is shown.
        if (SelectedWeapon.aimed)
        {
            joystickWithZoom.SetActive(false);
            joystickWithOutZoom.SetActive(true);
            lastSelectedJoyStick = joystickWithOutZoom;
        }
        else
        {
            joystickWithZoom.SetActive(true);
            joystickWithOutZoom.SetActive(false);
            lastSelectedJoyStick = joystickWithZoom;
        }
        SelectedWeapon.Zoom();
    }

    public virtual IEnumerator SwitchWeapons(GameObject currentWeapon, GameObject nextWeapon)
    {
        canSwitch = false;
        if (SelectedWeapon.aimed)
        {
            joystickWithZoom.SetActive(false);
            joystickWithOutZoom.SetActive(true);
            SelectedWeapon.Zoom();
        }
        if (currentWeapon.active)
        {
            currentWeapon.SendMessage("deselectWeapon");
        }
        // canSwitch stays false through this wait, so ChangeWeapon cannot start a second swap.
        yield return new WaitForSeconds(SwitchTime);
        audio.clip = takeInAudio;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            audio.Play();
        }
        // SelectedWeaponUpdate may have moved index during the wait; the swap ends on the weapon
        // that index names.
        nextWeapon = allWeapons[index].gameObject;
        // currentWeapon is still the argument passed at the start, so it is hidden even if index
        // has moved.
        currentWeapon.SetActiveRecursively(false);
        nextWeapon.SetActiveRecursively(true);
        nextWeapon.SendMessage("selectWeapon");
        canSwitch = true;
        GameObject.FindGameObjectWithTag("GamePlayController").SendMessage("UpdateSoundSettings", SendMessageOptions.DontRequireReceiver);
        yield break;
    }
}
