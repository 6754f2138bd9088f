/*
 * Using the coin completes the coin and machine hints and shows the coffee hint. The cup then
 * fades in after 1.5 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class Level038CoffeeMashine : MonoBehaviour {
	public SpriteRenderer cupOfCoffee;
	public Entity coinEntity;
	public TutorialStar starCoin, starCoffeeMachine, starCoffee;

	private void Start() {
		starCoin.Show();
		starCoffeeMachine.Show();
		coinEntity.onUse.AddAction(OnUse);
	}

	private void OnUse() {
		starCoin.Complete();
		starCoffeeMachine.Complete();
		starCoffee.Show();
		AudioManager.Instance.PlaySound("Coin");
		cupOfCoffee.DOFade(1f, 0.5f).SetDelay(1.5f).OnStart(delegate() {
			AudioManager.Instance.PlaySound("Steam");
		}).OnComplete(delegate() {
			// The cup becomes usable only when its fade finishes, about two seconds after the
			// coin.
			cupOfCoffee.GetComponent<Collider2D>().enabled = true;
		});
		this.enabled = false;
	}
}
