/*
 * Clicking the clock briefly freezes time: the clock and rabbit animations slow, the rabbit crawls
 * and the key's collider opens for about two seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class Level097Clock : MonoBehaviour, IPointerClickHandler {

    public Level097Rabbit rabbitController;

    bool isPressed;

    public void OnPointerClick (PointerEventData eventData) {
        // isPressed blocks further clicks while a slowdown is still running.
        if (!rabbitController.IsComplete && !isPressed) {
            isPressed = true;
            AudioManager.Instance.PlaySound ("FreezeTime");
            StartCoroutine (SetNormalSpeed ());
        }
    }

    IEnumerator SetNormalSpeed () {
        yield return new WaitForSeconds (0.2f);
        rabbitController.clock.speed = 0.1f;
        rabbitController.rabbit.speed = 0.1f;
        rabbitController.runSpeed = 1;
        rabbitController.keyEntity.GetComponent<Collider2D> ().enabled = true;
        yield return new WaitForSeconds (2);
        // If the key was used during the window, the slowed values are left as they are. Otherwise
        // speeds return to 1, run speed to the rabbit's starting 20, and the clock can be clicked
        // again.
        if (!rabbitController.IsComplete) {
            rabbitController.keyEntity.GetComponent<Collider2D> ().enabled = false;
            rabbitController.clock.speed = 1;
            rabbitController.rabbit.speed = 1;
            rabbitController.runSpeed = 20;
            isPressed = false;
        }
    }

}
