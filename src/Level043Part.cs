/*
 * A board piece whose colour state and sprite are kept in step, taking both sprites from the
 * field. It is set once on placement and then toggled by captures.
 */
using UnityEngine;

public class Level043Part : MonoBehaviour
{
    public State state;

    public Level043Field field;

    SpriteRenderer rend;

    private void Start()
    {
        // rend is assigned here, so AddedOnField and ChangeColor rely on Start having run first.
        rend = GetComponent<SpriteRenderer>();
    }

    public void AddedOnField(int state)
    {
        // Turn number 0 becomes black; any other value becomes white.
        if(state.Equals(0))
        {
            rend.sprite = field.black;
            this.state = State.BLACK;
        }
        else
        {
            rend.sprite = field.white;
            this.state = State.WHITE;
        }
    }

    public void ChangeColor()
    {
        if(state.Equals(State.BLACK))
        {
            rend.sprite = field.white;
            state = State.WHITE;
        }
        else
        {
            rend.sprite = field.black;
            state = State.BLACK;
        }
    }

    public void DelayChangeColor()
    {
        // Invoke resolves ChangeColor by name after 0.5 s.
        Invoke("ChangeColor", 0.5f);
    }
}
