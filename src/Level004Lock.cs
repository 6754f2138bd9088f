using UnityEngine;
using DG.Tweening;

/// <summary>
/// Логика перетаскивания замка.
/// </summary>
public class Level004Lock : Drag {

    //звезда подсказка
    public TutorialStar star;

    //нужно ли показывать подсказку
    public bool isShowTutorial;

    //контроллер, проверяющий, все ли замки на своих местах
    public Level004LocksController locksController;

    private TutorialController tutorialController;

    //флаг указывающий, что замок на своем месте
    public bool IsComplete { get; private set; }

    public override void Start() {

        // The tutorial controller is fetched only when isShowTutorial is set. Otherwise it stays
        // null, which is why onComplete checks the same flag. The hint drags one unit to the
        // right.
        if (isShowTutorial) {
            tutorialController = TutorialController.Instance;
            tutorialController.Drag(transform.position, transform.position + Vector3.right);
        }
            
        //вызываем метод базового класса
        base.Start();

        //показываем звезду для подсказки
        star.Show();

        //регистрируем событие, которое вызывается при совпадении позиции.
        onComplete += () => {
            GetComponent<SpriteRenderer>().DOFade(0, 1);
            if (isShowTutorial)
                tutorialController.Reset();
            //выключаем звезду
            star.Complete();
            // IsComplete is set before CheckLocks, so this lock already counts in the check.
            IsComplete = true;
            locksController.CheckLocks();
        };
    }
}
