using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Контролирует панель с кнопкой, при нажатии на которую, игрок выигрывает уровень
/// </summary>
public class Level001ControlPanel : MonoBehaviour, IPointerClickHandler {

    //контроллер локации
    public LocationController controller;

    //звезда на кнопку
    public TutorialStar tutorialStar;

    private TutorialController tutorialController;

    /// <summary>
    /// The tap hint sits 0.5 units below the button centre so it does not cover the button.
    /// </summary>
    private void Start() {
        //получаем контроллер подсказок
        tutorialController = TutorialController.Instance;
        //показываем, что игрок может нажать на кнопку
        tutorialController.Tap(new Vector2(transform.position.x, transform.position.y - 0.5f));

        //показываем звезду подсказки
        tutorialStar.Show();
    }

    /// <summary>
    /// Вызывается при нажатии на объект
    /// </summary>
    /// <param name="eventData">данные о нажатии</param>
    public void OnPointerClick(PointerEventData eventData) {
        //покачиваем кнопку
        transform.DOShakeScale(0.5f, 0.1f);
        //анимируем подсказку подсказку
        tutorialStar.Complete();
        // The hint and the collider are turned off before CompleteLevel, so a second click cannot
        // complete the level again.
        tutorialController.Reset();
        //проигрываем звук нажатия на кнопку
        AudioManager.Instance.PlaySound("Bell");
        //отключаем обработку нажатия для объекта
        GetComponent<Collider2D>().enabled = false;
        //сообщаем контроллеру локации, что уровень завершен
        controller.CompleteLevel();
    }
}
