/*
 * Pushes the key's 2D rigidbody each frame along the device tilt, with x and y scaled by 1.5. This
 * continues until ChangeState(false) is called, which the shake handler does when the bottle
 * breaks.
 */
using UnityEngine;

public class Level102Key : MonoBehaviour
{
    Rigidbody2D rigidbody;

    bool isActive = true;

    // Start is called before the first frame update
    public void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if(isActive)
        { 
            var dir = new Vector3(Input.acceleration.x * 1.5f, Input.acceleration.y * 1.5f, 0);

            GetComponent<Rigidbody2D>().AddForce(dir);
        }
    }

    public void ChangeState(bool active)
    {
        if(active)
        {
           isActive = true;
            
        }
        else
        {
            isActive = false;

        }
    }
}
