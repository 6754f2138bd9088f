using UnityEngine;

/// <summary>
/// Joins the turning circles of level 12. The circles meet at the centre: a circle turns a quarter
/// and carries the part that sits there along with its own parts. The level is complete when every
/// part stands on its place.
/// </summary>
public class Level012CircleController : MonoBehaviour
{
    public Transform[] parts;
    /// <summary>
    /// The place of each part, by the same index.
    /// </summary>
    public Transform[] places;
    /// <summary>
    /// The point where the circles meet.
    /// </summary>
    public Transform center;
    public LocationController controller;
    public TutorialStar star;

    /// <summary>
    /// Set while a circle turns; the circle clears it when its turn ends.
    /// </summary>
    public bool IsMoving { get; set; }

    void Start()
    {
        star.Show();
    }

    /// <summary>
    /// The part at the centre, or null when none is there. A part found starts a turn.
    /// </summary>
    public Transform GetCenterPart()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            if (Vector2.Distance(parts[i].position, center.position) < 0.1f)
            {
                IsMoving = true;
                return parts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Stops at the first part away from its place; reaching the last index means every part is on it.
    /// </summary>
    public void CheckPuzzle()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            if (Vector2.Distance(parts[i].position, places[i].position) > 0.1f)
                break;

            if (i == parts.Length - 1)
            {
                star.Complete();
                controller.CompleteLevel();
            }
        }
    }
}
