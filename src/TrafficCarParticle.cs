/*
 * Pooled burst emitter. DropParticles spawns one pooled object per name in particle, each with
 * random vertical force, fixed torque and a ±50 sideways push. FixedUpdate then deactivates the
 * emitter after three seconds.
 */
using UnityEngine;

public class TrafficCarParticle : MonoBehaviour
{
    public string[] particle;
    float time;

    private void FixedUpdate()
    {
        time += Time.deltaTime;

        if (time > 3)
        {
            time = 0;
            gameObject.SetActive(false);
        }
    }

    public void DropParticles()
    {
        // Resets the timer so a reused emitter gets its full three seconds.
        time = 0;

        GameObject clone;
        for (int i = 0; i < particle.Length; i++)
        {
            clone = ObjectPooler.instance.SpawnFromPool(particle[i], transform.position, Quaternion.identity);
            if (clone)
            {
                Rigidbody2D rb = clone.GetComponent<Rigidbody2D>();

                float force = Random.Range(-100f, 100f);
                rb.AddForce(transform.up * force);
                rb.AddTorque(200);

                if (Random.Range(0, 2) == 1)
                {
                    rb.AddForce(transform.right * 50);
                }
                else
                {
                    rb.AddForce(transform.right * -50);
                }
            }
        }

    }
}
