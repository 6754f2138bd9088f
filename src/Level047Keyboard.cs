/*
 * Uses the base Keyboard behaviour unchanged; the subclass adds no members.
 */
using UnityEngine;

public class Level047Keyboard : Keyboard
{

}
