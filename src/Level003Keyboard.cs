using UnityEngine;

/// <summary>
/// контроллер для клавиатуры и ключа
/// </summary>
public class Level003Keyboard : Keyboard {

    //звезда для клавиатуры
    public TutorialStar starKeyboard;

    private TutorialController tutorialController;

    private void Start() {
        //получаем контроллер подсказок
        tutorialController = TutorialController.Instance;
        //показываем подсказку на то, что игрок должен нажать на клавиатуру
        tutorialController.Tap(transform.position);

        //включаем звезду для клавиатуры
        starKeyboard.Show();

        // Any click on the keyboard removes the tap hint, even before a correct code.
        onClick += () => {
            tutorialController.Reset();
        };
    }

    /// <summary>
    /// вызывается если введен правильный код
    /// </summary>
    public override void OnCorrectPassword() {
        // The base handling runs first, and the star animates afterwards.
        base.OnCorrectPassword();
        //анимируем звезду на клавиатуру
        starKeyboard.Complete();
    }
}
