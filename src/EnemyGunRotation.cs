/*
 * Turns an enemy gun each frame: it either eases it to aim at the player or, with rotateRandom,
 * sweeps it back and forth at 30 degrees per second.
 */
using UnityEngine;

public class EnemyGunRotation : MonoBehaviour
{
    private float speed = 5f;
    private float randomSpeed = 30f;
    bool left;
    public bool rotateRandom;
    private float maxAngle = 0.15f;
    private float minAngle = -0.15f;


    // Update is called once per frame
    void Update()
    {
        if (!rotateRandom)
        {

            Vector2 direction = PowerUpController.instance.actualPlayer.transform.position - this.transform.position;
            // Atan2 gives the angle from +x. Adding 90 degrees points the gun's local down axis at
            // the player, and Slerp eases toward that at rate 5.
            Quaternion toRotation = Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90, Vector3.forward);
            this.transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime * speed);


        } else
        {

            // rotation.z is a quaternion component, sin(angle/2), so ±0.15 limits the sweep to
            // about ±17 degrees.
            if (this.transform.rotation.z > maxAngle)
            {
                left = false;
            }
            if (this.transform.rotation.z <= minAngle)
            {
                left = true;
            }

            if (left)
            {
                this.transform.Rotate(Vector3.forward * randomSpeed * Time.deltaTime);
            }
            else
            {
                this.transform.Rotate((Vector3.forward * randomSpeed * Time.deltaTime) * -1);
            }

        }
       

    }
}
