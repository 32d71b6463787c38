/*
 * Spawns copies of the bullet prefab at the turret's position under the GameController object and
 * scales each bullet's direction by speedMultiplier. Fire can also pass the bullet-ignoring and
 * missile-hunting flags, while FireSlow passes a frost sprite to SetSlow.
 */
using UnityEngine;
using UnityEngine.UI;

public class Turret : MonoBehaviour
{
    public GameObject bullet;
    private GameObject insBullet; //Instantiated bullet
    public bool ignoreBullets;
    public bool missleHunter;

    public int speedMultiplier = 1;

    public void Fire()
    {
        insBullet = Instantiate(bullet, transform.position, bullet.transform.rotation);
        Bullet ins = insBullet.GetComponent<Bullet>();

        insBullet.transform.SetParent(GameObject.FindGameObjectWithTag("GameController").transform, false);
        // SetParent with false keeps local values, which would shift the bullet under its new
        // parent, so the world position is set again.
        insBullet.transform.position = transform.position;

        if (ins != null)
            ins.direction = ins.direction * speedMultiplier;

        // The flags are copied only when one of them is set; otherwise the prefab's own values
        // stay.
        if (ignoreBullets || missleHunter)
        {
            ins.ignoreBullets = ignoreBullets;
            ins.missleHunter = missleHunter;
        }
    }

    public void FireSlow(Sprite frostSprite)
    {
        insBullet = Instantiate(bullet, transform.position, bullet.transform.rotation);
        Bullet ins = insBullet.GetComponent<Bullet>();

        insBullet.transform.SetParent(GameObject.FindGameObjectWithTag("GameController").transform, false);
        insBullet.transform.position = transform.position;

        ins.direction = ins.direction * speedMultiplier;
        
        ins.SetSlow(frostSprite);

    }
}
