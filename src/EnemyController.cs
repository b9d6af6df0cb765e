/*
 * Runs one boss enemy: it slides down until below y 7, then moves sideways by patrolling, chasing
 * or avoiding the player's x, and fires pooled bullets from every spawn point on a timer that
 * depends on its mode. Start scales health by the score level, and bullet, side-bullet, laser and
 * player hits go through SubstractHealth, which shrinks the health bar and starts smoke and
 * furnace effects via CheckForSmoke. At zero health Death plays effects, updates the score and
 * drops one pooled pickup. EndDeathAnimation then raises the level, resets the boss through
 * ResetBoss and calls SpawnRoad. StopController.instance.End halts movement and firing.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{

    public int enemyLevel;
    public float distance;
    public float distanceSave;
    public float spawnTime = 1f;
    /// <summary>
    /// Seconds since the last volley. Every shot sets it back to 0, and it is compared with
    /// spawnTime or customShotTime depending on where the burst counter stands.
    /// </summary>
    private float actTime;
    public Transform[] BulletSpawnPlace;
    public string BulletType;
    public float customShotTime;
    public bool CustomShots;
    public bool SpawnRockets;
    /// <summary>
    /// Shots fired in the current burst. The firing branch in Update picks spawnTime or
    /// customShotTime from it and wraps it to 0 at 3 or 5.
    /// </summary>
    private int custom;
    public bool canHit;
    public bool move;
    public bool follow;
    public bool followReverse;
    private float moveSpeed = 2f;
    private float maxBounds = 6.2f;
    /// <summary>
    /// Never assigned, so it stays 0 and the patrol range is x 0 to 6.2.
    /// </summary>
    private float minBounds;
    /// <summary>
    /// Direction flag written by whichever movement mode runs. The move mode keeps it between
    /// frames to ping-pong, while the follow modes recompute it every frame.
    /// </summary>
    private bool left = true;
    //hp
    private int startEnemyHealth;
    public int health;
    /// <summary>
    /// Copy of this enemy's own starting scale, reused as scratch: its x and y are overwritten with
    /// the health fraction and 0.9 and applied to healthUI, keeping this enemy's z.
    /// </summary>
    private Vector3 localScale;
    private CarShot bullet;
    private Animator anim;
    public GameObject healthUI;
    public float dropForce = 150f;
    public bool explode;
    public string OnDeathPowerUp = "Coin";
    public string OnDeathPowerUpSecond = "none";
    public Color startColor;
    public Color halfHealth;
    private string drop;
    /// <summary>
    /// Set by DropSomething and cleared only by ResetBoss, so Death and the drop run once per life.
    /// </summary>
    private bool death = false;
    public GameObject smoke;
    public GameObject furnace;
    private bool bFurnace = false;
    private bool bSmoke = false;

    // Update is called once per frame
    void Update()
    {


        actTime += Time.deltaTime;

        // While above y 7 the boss descends at 2.8 units per second and skips movement, firing and
        // the canHit reset below. A boss parked at y 18 by ResetBoss therefore stays immune until
        // it arrives.
        if (this.transform.position.y > 7f) {
            this.transform.Translate(Vector3.down * Time.deltaTime*2.8f);
            return;
        }

        // Patrol: reverses at the bounds, so at moveSpeed 2 it crosses the 0 to 6.2 range in about
        // 3.1 seconds.
        if (move && !StopController.instance.End)
        {
            if (this.transform.position.x >= maxBounds)
            {
                left = true;

            }
            if (this.transform.position.x <= minBounds)
            {
                left = false;
            }

            if (left)
            {
                this.transform.Translate(Vector3.left * Time.deltaTime * moveSpeed);
            } else
            {
                this.transform.Translate((Vector3.left * Time.deltaTime * moveSpeed) * -1);
            }

        }

        // Chase: heads toward the player's x at 30% speed, 0.6 units per second. At equal x it
        // moves left.
        if (follow && !StopController.instance.End)
        {
            
            //if below player X, go left
            if (this.transform.position.x >= PowerUpController.instance.actualPlayer.transform.position.x)
            {
                left = true;
            }

            //if above
            if (this.transform.position.x < PowerUpController.instance.actualPlayer.transform.position.x)
            {
                left = false;
            }
             
            if (left)
            {
                this.transform.Translate(Vector3.left * Time.deltaTime * moveSpeed*0.3f);
            }
            else
            {
                this.transform.Translate((Vector3.left * Time.deltaTime * moveSpeed * 0.3f) * -1);
            }

        }


        // Avoid: moves away from the player's x at the same slow speed, but stops 1 unit inside
        // the bounds, keeping to about x 1 to 5.2.
        if (followReverse && !StopController.instance.End)
        {
         
            if (this.transform.position.x <= PowerUpController.instance.actualPlayer.transform.position.x)
            {
                left = true;
            }

            if (this.transform.position.x > PowerUpController.instance.actualPlayer.transform.position.x)
            {
                left = false;
            }

            if (left)
            {
                if (this.transform.position.x >= minBounds +1f)
                {
                    this.transform.Translate(Vector3.left * Time.deltaTime * moveSpeed * 0.3f);
                }
            }
            else
            {
                if (this.transform.position.x <= maxBounds - 1f)
                {
                    this.transform.Translate((Vector3.left * Time.deltaTime * moveSpeed * 0.3f) * -1);
                }
            }


        }

          if (!canHit)
        {
            canHit = true;
        }

        // Plain timer, one volley every spawnTime. This branch catches the case where neither
        // CustomShots nor move is set, so the follow pattern below applies only when one of them
        // is also set.
        if (!CustomShots && !move)
        {
            if (actTime >= spawnTime && !StopController.instance.End)
            {
                actTime = 0;
                SpawnBullet();
                ButtonClick.instance.EnemyGunShot();
            }
        }
        else if (follow)
        {
            // Follow pattern: one volley after spawnTime, then two after customShotTime each, with
            // custom running 0 to 3 and wrapping.
            if (custom < 1)
            {
                if (actTime >= spawnTime)
                {
                    custom++;
                    if (!StopController.instance.End)
                    {
                        actTime = 0;
                        SpawnBullet();
                        ButtonClick.instance.EnemyGunShot();
                    }
                }
            }
            else
            {
                if (actTime >= customShotTime)
                {
                    custom++;
                    if (!StopController.instance.End)
                    {
                        actTime = 0;
                        SpawnBullet();
                        ButtonClick.instance.EnemyGunShot();
                    }

                    if (custom >= 3)
                    {
                        custom = 0;
                    }
                }

            }
        }else  if (move)
        {
        // Move pattern: one volley after spawnTime, then four after customShotTime, with custom
        // wrapping at 5.
        if (custom < 1)
        {
            if (actTime >= spawnTime)
            {
                custom++;
                if (!StopController.instance.End)
                {
                    actTime = 0;
                    SpawnBullet();
                    ButtonClick.instance.EnemyGunShot();
                }
                }
        }
        else
        {
            if (actTime >= customShotTime)
            {
                custom++;
                if (!StopController.instance.End)
                {
                    actTime = 0;
                    SpawnBullet();
                    ButtonClick.instance.EnemyGunShot();
                }
                    
                if (custom >= 5)
                {
                    custom = 0;
                }
            }
                
        }
        }else if (CustomShots)
        {
            // CustomShots pattern: three volleys spaced by spawnTime, then two spaced by
            // customShotTime. For example, spawnTime 1 and customShotTime 0.3 give shots at 1, 2,
            // 3, 3.3 and 3.6 seconds before the cycle repeats.
            if (custom < 3)
            {
                if (actTime >= spawnTime)
                {
                    custom++;
                    if (!StopController.instance.End)
                    {
                        actTime = 0;
                        SpawnBullet();
                        ButtonClick.instance.EnemyGunShot();
                    }
                }
            }
            else
            {
                if (actTime >= customShotTime  )
                {
                    custom++;
                    if (!StopController.instance.End)
                    {
                        actTime = 0;
                        SpawnBullet();
                        ButtonClick.instance.EnemyGunShot();
                    }
                  
                    if (custom >= 5)
                    {
                        custom = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fires one pooled bullet of BulletType at each spawn point's position and rotation, then sets
    /// the Shot animator flag that SetShotAnimFalse clears.
    /// </summary>
    public void SpawnBullet()
    {


        for (int i = 0; i < BulletSpawnPlace.Length; i++)
        {
            ObjectPooler.instance.SpawnFromPool(BulletType, BulletSpawnPlace[i].transform.position, BulletSpawnPlace[i].transform.rotation);
        }

        this.gameObject.GetComponent<Animator>().SetBool("Shot", true);

    }

    public void SetShotAnimFalse() {
        this.gameObject.GetComponent<Animator>().SetBool("Shot", false);
    }


    void OnTriggerEnter2D(Collider2D collision)
    {

        // Player bullets deal their CarShot damage and are deactivated. The Hit animation is set
        // even while canHit is still false.
        if (collision.gameObject.tag == "Bullet")
        {
            anim.SetBool("Hit", true);
            bullet = collision.GetComponent<CarShot>();
            SubstractHealth(bullet.damage);
            collision.gameObject.SetActive(false);

        }

        if (collision.gameObject.tag == "Bullet-side")
        {
            anim.SetBool("Hit", true);
            bullet = collision.GetComponent<CarShot>();      
            // Side-gun bullets add the shop's side gun damage for the current doubleGun index.
            SubstractHealth(bullet.damage + ShopController.instance.sideGunDamage[ShopController.instance.doubleGun]);
            collision.gameObject.SetActive(false);
        }

        // Ramming costs the player 20 health and kills the boss outright through Death, bypassing
        // SubstractHealth and its canHit check. The ripple here runs only when explode is off,
        // because Death plays it when explode is on, so the two never both play.
        if (collision.gameObject.tag == "Player")
        {
            //substract health player
            HealthController.instance.substractHealth(20);
            health = 0;
            if (!explode)
            {
            Vector3 eff = new Vector3(transform.position.x, transform.position.y, 0);
            RipplePostProcessor.instance.RippleEffect(eff);
            }
            Death();
                    
        }
     
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Laser")
        {
            // Laser damage is applied on every physics step the overlap lasts, not once per
            // contact.
            SubstractHealth(PowerUpController.instance.laserDamage);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Laser")
        {
        }
    }


    void Start()
    {
        localScale = transform.localScale;
        anim = this.gameObject.GetComponent<Animator>();
        startEnemyHealth = health;
        // Inspector health is cut to 80%, truncated, then multiplied by the level: 100 at level 3
        // gives 80 × 3 = 240, and level 0 gives 0. Start runs once, so ResetBoss later restores
        // this same figure.
        health = (int)(startEnemyHealth*0.8f) * ScoreController.instance.level;
        startEnemyHealth = health;
        CheckForSmoke();
    }

    /// <summary>
    /// Returns the boss to a fresh, inactive state: full health and bar, start colour, parked at
    /// (3, 18) above the descent line, with death and canHit cleared. At full health CheckForSmoke
    /// hides both effects, and DisableSmoke also clears their latches.
    /// </summary>
    public void ResetBoss()
    {
        health = startEnemyHealth;
        localScale.x = health / (float)startEnemyHealth;
        localScale.y = 0.9f;
        healthUI.transform.localScale = localScale;
        healthUI.GetComponent<SpriteRenderer>().color = startColor;
        this.gameObject.SetActive(false);
        this.gameObject.transform.position = new Vector2(3f, 18f);
        death = false;
        canHit = false;
        CheckForSmoke();
        DisableSmoke();
    }

    public void SubstractHealth(int damage)
    {
        // Ignored while canHit is false. On reaching 0 or below it calls Death and returns before
        // touching the bar.
        if (canHit)
        {
            health -= damage;

            if (health <= 0)
            {
                anim.SetBool("Hit", false);
                Death();
                return;
            }

            // Bar width is the remaining fraction: 180 of 240 gives 0.75.
            localScale.x = health / (float)startEnemyHealth;
            localScale.y = 0.9f;
            healthUI.transform.localScale = localScale;

            // Below 20% the bar turns halfHealth. Only ResetBoss sets startColor back.
            if (health / (float)startEnemyHealth < 0.2f)
            {
            healthUI.GetComponent<SpriteRenderer>().color = halfHealth;
            }

            CheckForSmoke();
        }
    }

    private void DisableSmoke() {
        smoke.SetActive(false);
        furnace.SetActive(false);
        bFurnace = false;
        bSmoke = false;
    }

    private void CheckForSmoke()
    {
        // Smoke starts below 66% and furnace below 33% of full health, each only once thanks to
        // its latch. Above a threshold the effect is hidden but the latch stays set. With 240
        // health, 150 (0.625) starts the smoke and 70 (0.29) adds the furnace.
        if ( (health / (float)startEnemyHealth) < 0.66f && !bSmoke)
        {
            smoke.GetComponent<Animator>().SetBool("Start", true);
            smoke.SetActive(true);
            bSmoke = true;
        }else if ((health / (float)startEnemyHealth) > 0.66f)
        {
            smoke.SetActive(false);
        }

        if ( (health / (float)startEnemyHealth) < 0.33f && !bFurnace)
        {
            furnace.GetComponent<Animator>().SetBool("Start", true);
            furnace.SetActive(true);
            bFurnace = true;
        }else if ((health / (float)startEnemyHealth) > 0.33f)
        {
            furnace.SetActive(false);
        }
    }


    void Death()
    {
        // The death flag is set inside DropSomething, so this body runs once per life even if hits
        // keep arriving during the death animation.
        if (!death)
        {
            ExplosionSound.instance.PlayExplosion();
            DisableSmoke();
            // Saving the distance marks the point from which EnemySpawner measures the next boss's
            // 2-unit gap, and the point restartButton rewinds to.
            ScoreController.instance.saveDistance = ScoreController.instance.distance;
            ScoreController.instance.KilledBosses++;
            if (explode)
            {
                Vector3 eff = new Vector3(transform.position.x, transform.position.y, 0);
                RipplePostProcessor.instance.RippleEffect(eff);
            }
            GameObject exp = ObjectPooler.instance.SpawnFromPool("TrafficParticle", this.gameObject.transform.position, Quaternion.identity);


            // Particles are dropped only when the pool returned an object.
            if (exp)
            {
                exp.GetComponent<TrafficCarParticle>().DropParticles();
            }

            DropSomething();
            anim.SetBool("Death", true);
        }
        
    }

    void DropSomething()
    {
        if (!death)
        {
            death = true;

            drop = OnDeathPowerUp;

            // Random.Range with ints excludes the upper bound, so this is a 50/50 pick between the
            // two pickups. A value of "none" turns the second pickup off.
            if (OnDeathPowerUpSecond != "none")
            {
                if (Random.Range(0, 2) == 1)
                {
                    drop = OnDeathPowerUpSecond;
                }
            }

            var Collectible = ObjectPooler.instance.SpawnFromPool(drop, this.gameObject.transform.position, Quaternion.identity);

            if (Collectible)
            {
               Rigidbody2D forceIt = Collectible.GetComponent<Rigidbody2D>();



                // The pickup is pushed along the boss's up axis by dropForce, plus a tiny random
                // sideways nudge of ±0.005.
                forceIt.AddForce(this.transform.up * dropForce );

                if (Random.Range(0, 2) == 1)
                {
                    forceIt.AddForce(this.transform.right * 0.005f);
                }
                else
                {
                    forceIt.AddForce(this.transform.right * -0.005f);
                }
            }
        }
            
    }

    public void EndHitAnimation()
    {
        anim.SetBool("Hit", false);
    }

    /// <summary>
    /// Finishes a kill: raises ScoreController's level, resets and hides the boss, then has
    /// SpawnRoad set up the next level.
    /// </summary>
    public void EndDeathAnimation()
    {
        anim.SetBool("Death", false);
        ScoreController.instance.level++;
        ResetBoss();
        this.gameObject.SetActive(false);
        SpawnRoad.Instance.SetNextLevel();
    }

}
