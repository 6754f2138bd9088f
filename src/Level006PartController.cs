/*
 * Opens the door once every Level006Part reports complete. After a shake, it fades out the door,
 * all parts and the handle, and then completes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level006PartController : MonoBehaviour
{
    public Level006Part[] parts;
    public LocationController controller;
    public SpriteRenderer handlePart;
    public SpriteRenderer door;

    public void CheckParts()
    {
        // The loop breaks at the first incomplete part and unlocks only on reaching the last
        // index. With parts 0 and 1 complete but part 2 not, it breaks at i = 2. An empty array
        // never unlocks.
        for (int i = 0; i < parts.Length; i++)
        {
            if (!parts[i].IsComplete)
                break;

            if (i == parts.Length - 1)
            {
                AudioManager.Instance.PlaySound("Unlock");

                door.transform.DOShakeScale(0.2f, 0.1f, 10, 90, true);
                // The call is by method name, 0.6 s later, which gives the 0.2 s shake time to
                // finish first.
                Invoke("OpenDoor", 0.6f);
            }
        }
    }

    private void OpenDoor()
    {
        door.DOFade(0f, 1f);

        for (int i = 0; i < parts.Length; i++)
            parts[i].GetComponent<SpriteRenderer>().DOFade(0f, 1f);

        handlePart.DOFade(0f, 1f);

        controller.CompleteLevel();
    }
}
