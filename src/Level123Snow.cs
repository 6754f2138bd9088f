/*
 * Coordinates rolling the snowman's balls. Using any of the five snow pick-ups disables all of
 * them, reveals the snowball at SnowballId and aims it at the matching snowman layer.
 * Level123Snowman.AddElement advances SnowballId and re-enables the pick-ups, so the balls come
 * one at a time. After the third ball, Hands turns the leftover pick-ups into the snowman's hands.
 */
using UnityEngine;

public class Level123Snow : MonoBehaviour
{
    public Collider2D[] snowballsCollider;

    public Level123Snowball[] snowballs;

    public int SnowballId { get; set; } = 0;

    public Level123Snowman snowman;

    private void Start()
    {
        // Each collider's object must carry an Entity, and indexes 0 to 4 must exist.
        snowballsCollider[0].GetComponent<Entity>().onUse.AddAction(AddShowballEntity);
        snowballsCollider[0].GetComponent<Entity>().minDistance = 1;

        snowballsCollider[1].GetComponent<Entity>().onUse.AddAction(AddShowballEntity);
        snowballsCollider[1].GetComponent<Entity>().minDistance = 1;

        snowballsCollider[2].GetComponent<Entity>().onUse.AddAction(AddShowballEntity);
        snowballsCollider[2].GetComponent<Entity>().minDistance = 1;

        snowballsCollider[3].GetComponent<Entity>().onUse.AddAction(AddShowballEntity);
        snowballsCollider[3].GetComponent<Entity>().minDistance = 1;

        snowballsCollider[4].GetComponent<Entity>().onUse.AddAction(AddShowballEntity);
        snowballsCollider[4].GetComponent<Entity>().minDistance = 1;
    }

    public void SwitchSnows(bool active)
    {
        // Entries may be null and are skipped.
        for (int i = 0; i < snowballsCollider.Length; i++)
        {
            if (snowballsCollider[i] != null)
            {
                snowballsCollider[i].enabled = active;
            }
        }
    }

    public void AddShowballEntity()
    {
        // The pick-ups stay disabled until Level123Snowman.AddElement re-enables them after this
        // ball is used.
        SwitchSnows(false);
        snowballs[SnowballId].ShowSnowball();
        AudioManager.Instance.PlaySound("Coin");

        // The ball rolled on the first pick goes to the bottom, the next to the middle and the
        // next to the top. Later picks get no target.
        switch (SnowballId)
        {
            case 0:
                snowballs[SnowballId].GetComponent<Entity>().obj = snowman.bottomSnowball.transform;
                break;
            case 1:
                snowballs[SnowballId].GetComponent<Entity>().obj = snowman.middleSnowball.transform;
                break;
            case 2:
                snowballs[SnowballId].GetComponent<Entity>().obj = snowman.topSnowball.transform;

                // Invoke finds Hands by name after 0.2 s, so renaming that method stops this call
                // without an error.
                Invoke("Hands", 0.2f);

                break;
        }
    }

    private void Hands()
    {
        Entity leftHandEntity = null;
        Entity rightHandEntity = null;

        for (int i = 0; i < snowballsCollider.Length; i++)
        {
            if (snowballsCollider[i] != null)
            {
                // Every non-null entry after the first overwrites rightHandEntity, so the last one
                // wins. With entries 3 and 4 left, 3 becomes the left hand and 4 the right.
                if (leftHandEntity != null)
                    rightHandEntity = snowballsCollider[i].GetComponent<Entity>();
                else if (leftHandEntity == null)
                    leftHandEntity = snowballsCollider[i].GetComponent<Entity>();

                // Clearing onUse and obj detaches these entities from ball rolling before they are
                // handed over as hands.
                snowballsCollider[i].GetComponent<Entity>().onUse.ClearActions();
                snowballsCollider[i].GetComponent<Entity>().obj = null;
            }
        }
        // With fewer than two non-null entries, no hands are added.
        if (leftHandEntity != null && rightHandEntity != null)
        {
            snowman.AddHands(leftHandEntity, rightHandEntity);
        }
    }
}
