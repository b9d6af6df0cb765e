/*
 * Tracks a pooled traffic car's health, which scales with level and kills. Bullets, side bullets,
 * laser contact and player collisions all deal damage. Damage shrinks the health bar and tints it
 * below half. Reaching zero, or touching the player, calls Death, which counts the kill, plays
 * effects, drops a pickup and can kill siblings. The death flag is set inside DropSomething, so
 * Death's body runs once per life until SetNewCar clears it on reuse.
 */
using UnityEngine;

public class TrafficCarHealth : MonoBehaviour
{
    public int health;
    int startHealth;
    /// <summary>
    /// Captured from the inspector value of health on the first SetNewCar, then kept as the base
    /// for every later reset.
    /// </summary>
    int defaultHealth;
    public float dropForce = 150;
    Vector3 localScale;
    CarShot bullet;
    Animator anim;
    public GameObject healthUI;
    public bool explode;
    public Color startColor;
    public Color halfHealth;
    public string OnDeathPowerUp = "Coin";
    public string OnDeathPowerUpSecond = "none";
    string drop;
    public bool death;
    public bool deathRoad;
    public bool police;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Bullet"))
        {
            anim.SetBool("Hit", true);
            bullet = collision.GetComponent<CarShot>();
            // Damage is the bullet's own damage plus the gun's shop damage times (actualCar + 1);
            // for example, 10 + 20 × 2 = 50.
            SubstractHealth(bullet.damage + ShopController.instance.gunDamage[ShopController.instance.gun] * (CarChangeController.instance.actualCar + 1));

            collision.gameObject.SetActive(false);
        }

        if (collision.gameObject.CompareTag("Bullet-side"))
        {
            anim.SetBool("Hit", true);
            bullet = collision.GetComponent<CarShot>();
            SubstractHealth(bullet.damage + ShopController.instance.sideGunDamage[ShopController.instance.doubleGun]);

            collision.gameObject.SetActive(false);
        }

        if (collision.gameObject.CompareTag("Player"))
        {
            // The player loses 10% of this car's start health, truncated: 250 gives 25. Zeroing
            // health afterwards lets the chain-explosion check in Death pass.
            HealthController.instance.substractHealth((int)(startHealth * 0.1));
            PowerUpController.instance.actualPlayer.GetComponent<TouchMove>().StartHitAnimation();

            health = 0;
            // Exploding cars make their ripple inside Death, so a collision produces one ripple
            // either way.
            if (!explode)
            {
                Vector3 ripple = new Vector3(transform.position.x, transform.position.y, 0);

                RipplePostProcessor.instance.RippleEffect(ripple);
            }

            Death(true);
        }

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Applied every physics step while overlapping, so laser damage grows with time spent in
        // the beam.
        if (other.gameObject.CompareTag("Laser"))
        {
            SubstractHealth(PowerUpController.instance.laserDamage);
            anim.SetBool("Hit", true);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
    }
    void Start()
    {
        // The car's scale serves as a template; only x and y are rewritten before it is applied to
        // healthUI.
        localScale = transform.localScale;
        anim = gameObject.GetComponent<Animator>();

    }
    public void SetNewCar()
    {
        deathRoad = false;
        // SetNewCar can run before Start on a freshly pooled object, so the Animator is fetched
        // here as well.
        if (anim == null)
        {
            anim = gameObject.GetComponent<Animator>();
        }
        anim.SetBool("Death", false);
        if (defaultHealth == 0)
        {
            defaultHealth = health;
        }
        // For example, base 100 at level 2 with 40 kills gives 100 + 600 + 200 = 900.
        health = defaultHealth + 300 * ScoreController.instance.level + 5 * ScoreController.instance.KilledCars;

        startHealth = health;
        localScale.x = (float)health / startHealth;
        localScale.y = 0.9f;
        healthUI.transform.localScale = localScale;
        healthUI.GetComponent<SpriteRenderer>().color = startColor;

        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        death = false;
    }
    public void SubstractHealth(int damage)
    {
        health -= damage;

        // Hits after death still subtract and call Death, which does nothing while death is set.
        if (health <= 0)
        {
            anim.SetBool("Hit", false);

            Death(true);
        }
        else
        {
            localScale.x = (float)health / startHealth;
            localScale.y = 0.9f;
            healthUI.transform.localScale = localScale;
            // For example, from 900 the colour changes once health drops under 450. Only SetNewCar
            // restores startColor.
            if (health < startHealth * 0.5f)
            {
                healthUI.GetComponent<SpriteRenderer>().color = halfHealth;
            }
        }
    }

    void Death(bool playExplosion)
    {
        if (!death)
        {
            if (playExplosion)
            {
                ExplosionSound.instance.PlayExplosion();
            }
            ScoreController.instance.KilledCars += 1;
            ScoreController.instance.OverallKilledCars += 1;

            if (explode)
            {
                Vector3 ripple = new Vector3(transform.position.x, transform.position.y, 0);

                RipplePostProcessor.instance.RippleEffect(ripple);
            }
            GameObject particle = ObjectPooler.instance.SpawnFromPool("TrafficParticle", transform.position, Quaternion.identity);
            if (particle)
            {
                particle.GetComponent<TrafficCarParticle>().DropParticles();
            }

            DropSomething();

            anim.SetBool("Death", true);

            //Death stuff
            if (gameObject.tag == "explode" && health <= 0)
            {
                ExplodeAll();
            }

            if (police)
            {
                ScoreController.instance.policeCars += 1;
            }
        }
    }
    void ExplodeAll()
    {
        // Silently kills every other active car under the same parent. Each still counts as a kill
        // and drops a pickup.
        for (int i = 0; i < gameObject.transform.parent.childCount; i++)
        {
            GameObject go = gameObject.transform.parent.GetChild(i).gameObject;

            if (go.GetComponent<TrafficCarHealth>() != null)
            {
                if (go.activeSelf == true)
                {
                    if (go != gameObject)
                        go.GetComponent<TrafficCarHealth>().Death(false);
                }
            }
        }
    }

    void DropSomething()
    {
        if (death) { return; }
        death = true;

        drop = OnDeathPowerUp;

        // "none" disables the second pickup; otherwise each pickup has a 50% chance.
        if (OnDeathPowerUpSecond != "none" && Random.Range(0, 2) == 1)
        {
            drop = OnDeathPowerUpSecond;
        }

        GameObject clone = ObjectPooler.instance.SpawnFromPool(drop, transform.position, Quaternion.identity);
        if (clone)
        {
            Rigidbody2D rb = clone.GetComponent<Rigidbody2D>();

            rb.AddForce(transform.up * dropForce);
            if (Random.Range(0, 2) == 1)
            {
                rb.AddForce(transform.right * 0.005f);
            }
            else
            {
                rb.AddForce(transform.right * -0.005f);
            }
        }
    }


    public void EndHitAnimation()
    {
        anim.SetBool("Hit", false);
    }
    public void EndDeathAnimation()
    {
        // Set when the death animation ends; SetNewCar clears it.
        deathRoad = true;
    }

}
