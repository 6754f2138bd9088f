/*
 * Sets the box's isValid true on completion and false on any incorrect value, with isMute on.
 */
using UnityEngine;

public class Level073Value : Value
{
    public Level073Box box;

    void Start()
    {
        isMute = true;
        onComplete.AddAction(() => {
            box.isValid = true;
        });
        notCorrectValue.AddAction(() => {
            box.isValid = false;
        });
    }
}
