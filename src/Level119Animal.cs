/*
 * Stores an animal's settable activity flag and a reference to its animals controller.
 */
using DG.Tweening;
using UnityEngine;

public class Level119Animal : MonoBehaviour
{
    public bool IsActive { get; set; } = false;

    public Level119AnimalsController animalsController;
}
