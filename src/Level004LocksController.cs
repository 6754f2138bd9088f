using DG.Tweening;
using UnityEngine;

public class Level004LocksController : MonoBehaviour {
    
    //массив заммков для уровня
    public Level004Lock[] locks;

    //контроллер локации
    public LocationController controller;

    /// <summary>
    /// The door opens only when every lock is complete. The check stops at the first lock that is
    /// not, and an empty array never opens the door.
    /// </summary>
    public void CheckLocks() {
        //перебираем весь массив замков
        for (int i = 0; i < locks.Length; i++) {
            //если замок не в нужном месте, прерываем цикл проверки
            if (!locks[i].IsComplete) break;
            //если дошли до последнего замка, все замки на месте
            if (i == locks.Length - 1) {
                //открываем дверь
                OpenDoor();
            }
        }
    }

    /// <summary>
    /// Вызывается, когда все замки на своих местах
    /// </summary>
    private void OpenDoor() {
        //перебираем весь массив замков
        for (int i = 0; i < locks.Length; i++) {
            //прячем каждый спрайт замка
            locks[i].GetComponent<SpriteRenderer>().DOFade(0f, 0.8f);
        }

        //сообщаем контроллеру локации, что уровень завершен
        controller.CompleteLevel();
    }
}
