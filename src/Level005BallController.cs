/*
 * Tilts the glass balls' water to follow the device's accelerometer, and reveals a key when the
 * water lines up. Once per second, Update reads the acceleration and turns it into an angle in
 * degrees. It smooths that angle against the previous one and tweens every ball's water toward it.
 * Each ball that has a key collider gets it switched on while its water sits between 150 and 210
 * degrees, and switched off outside that band.
 */
using DG.Tweening;
using UnityEngine;

public class Level005BallController : MonoBehaviour
{
    public Level005GlassBall[] balls;
    public TutorialStar starKey;

    private float angle = 0f;
    private float previousAngle;
    private float timer = 0f;

    private void Update()
    {
        // The timer is set to 1 and counts down by deltaTime, so the accelerometer is sampled
        // about once per second rather than every frame.
        if (timer <= 0f)
        {
            timer = 1f;

            previousAngle = angle;
            // Scaling both components by PI leaves the atan2 result unchanged. For example, x = 0
            // with a negative y gives PI.
            angle = Mathf.Atan2(Input.acceleration.x * Mathf.PI, Input.acceleration.y * Mathf.PI);

            // This converts radians to degrees and shifts the range by 180. The PI case above
            // becomes 180 + 180 = 360.
            angle = angle * 57.2957805f + 180f;
            // This moves 90% of the way from the previous angle toward the new one, taking the
            // shorter way round the circle.
            angle = Mathf.LerpAngle(previousAngle, angle, 0.9f);

            for (var i = 0; i < balls.Length; i++)
            {
                // The running rotation is killed first so that the tweens started each second do
                // not stack.
                balls[i].water.DOKill();
                balls[i].water.DORotate(new Vector3(0, 0, -angle), 2f);

                if (balls[i].key != null)
                {
                    // Euler z is read mid-tween, so it is the current rotation, not the target.
                    // Exactly 150 or 210 matches neither branch.
                    if ((balls[i].water.transform.eulerAngles.z > 150f && balls[i].water.transform.eulerAngles.z < 210f)
                        && balls[i].key.enabled == false)
                    {
                        starKey.Show();
                        balls[i].key.enabled = true;
                    }
                    else if ((balls[i].water.transform.eulerAngles.z < 150f || balls[i].water.transform.eulerAngles.z > 210f)
                        && balls[i].key.enabled == true)
                    {
                        balls[i].key.enabled = false;
                    }
                }
            }
        }

        timer -= Time.deltaTime;
    }
}
