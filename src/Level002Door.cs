using DG.Tweening;
using UnityEngine;

/// <summary>
/// Отвечает за логику открытия дверей
/// </summary>
public class Level002Door : MonoBehaviour {

    //ключ
    public Entity keyEntity;

    //контроллер локации
    public LocationController controller;

    //звезда на ключ
    public TutorialStar starKey;

    //звезда на дверь
    public TutorialStar starDoor;

    public Transform door;

    private TutorialController tutorialController;

    /// <summary>
    /// Using the key on the door completes the level, and dragging it clears the key star. The drag
    /// hint runs from the key's start position to the door.
    /// </summary>
    private void Start() {
        //получаем контроллер подсказок
        tutorialController = TutorialController.Instance;

        //регистрируем событие использования ключа
        keyEntity.onUse += () => {
            //покачиваем дверь
            door.DOShakeScale(0.2f, 0.1f);
            tutorialController.Reset();
            //звук открытия дверей
            AudioManager.Instance.PlaySound("Unlock");

            //анимируем звезду подсказку
            starDoor.Complete();

            //сообщаем контроллеру локации, что уровень завершен
            controller.CompleteLevel();
        };

        // The key star completes as soon as dragging starts, before the key reaches the door.
        keyEntity.onBeginDrag += () => {
            starKey.Complete();
        };

        //рисуем подсказку перемещения ключа к двери
        tutorialController.Drag(keyEntity.transform.position, transform.position);
    }
}
