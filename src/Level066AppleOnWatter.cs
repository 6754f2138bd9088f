/*
 * When the apple is used, its floating copy fades in and is then pushed each frame by device tilt;
 * enough motion reveals the number.
 */
using UnityEngine;
using DG.Tweening;

public class Level066AppleOnWatter : MonoBehaviour
{
	public Entity appleEntity;
	public SpriteRenderer appleOnWater;
	public SpriteRenderer number;
	public SpriteRenderer water;
	public TutorialStar starApple;

	bool isActive;
	Vector2 prePos;
	float timeTo = 0.7f;

	void Start()
	{
		appleEntity.onUse.AddAction(() =>
		{
			starApple.Complete();
			AudioManager.Instance.PlaySound("Water");
			appleOnWater.gameObject.SetActive(true);
			appleOnWater.DOFade(1f, 0.3f).OnComplete(() => { 
				isActive = true;
			});
		});

		starApple.Show();

		water.DOFade(1f, 2f).SetDelay(0.5f);
	}

	void Update()
	{
		if(isActive)
		{
			Vector3 direction = new Vector3();
			direction.x = Input.acceleration.x * 1.5f;
			direction.y = Input.acceleration.y * 1.5f;

			GetComponent<Rigidbody2D>().AddForce(direction);



			// timeTo counts down only on frames where the apple moved at least 0.05 units since
			// the last frame, so the reveal needs 0.7 seconds of real motion.
			if(timeTo > 0f)
			{
				if(Vector2.Distance(prePos, transform.position) >= 0.05f)
				{
					timeTo -= Time.deltaTime;
				}
			}
			else
			{
				isActive = false;
				number.DOFade(1f, 2f);
				AudioManager.Instance.PlaySound("Spell");
			}

			prePos = transform.position;
		}
	}
}
