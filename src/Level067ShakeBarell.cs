/*
 * A shake detector. Once the barrel activates it, it high-pass filters the accelerometer and grows
 * the barrel's power bar while the device shakes. At full scale it disables itself and runs a
 * tween chain that pops the chop, drops the key from the crow and enables the barrel drag.
 */
using UnityEngine;
using DG.Tweening;

public class Level067ShakeBarell : MonoBehaviour
{
	public Level067Barell barell;
	public TutorialStar starKey;

	private static float lowPassKernelWidthInSeconds = 1.0f;
	private float shakeDetectionThreshold = 1.3f;
	private static float accelerometerUpdateInterval = 1.0f / 60.0f;
	/// <summary>
	/// 1/60 divided by 1 is about 0.0167, so lowPassValue moves about 1.7% toward each new reading.
	/// </summary>
	private float lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	private Vector3 preDeltaAcceleration;

	public bool active { get; set;}

	public virtual void Start()
	{
		active = false;
		shakeDetectionThreshold *= shakeDetectionThreshold;
		lowPassValue = Input.acceleration;
	}

	public void Activate()
	{
		active = true;
	}

	void Update()
	{
		if(active)
		{
			acceleration = Input.acceleration;
			lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
			// Subtracting the slow average leaves only quick changes; a jump of more than 0.8
			// between consecutive frames counts as shaking.
			deltaAcceleration = acceleration - lowPassValue;

			if(Vector3.Distance(deltaAcceleration, preDeltaAcceleration) > 0.8f)
			{
				// Each shaking frame adds deltaTime to the bar's y scale, about 0.0167 at 60 fps,
				// so roughly a second of shaking fills it; x is pinned at 0.65.
				barell.power.transform.localScale = new Vector3(0.65f, barell.power.transform.localScale.y + Time.deltaTime, 1f);
			}

			if(barell.power.transform.localScale.y >= 0.99f)
			{
				active = false;
				OnComplete();
				this.enabled = false;
			}

			preDeltaAcceleration = deltaAcceleration;
		}
	}

	void OnComplete()
	{
		starKey.Show();
		barell.transform.DOShakeRotation(0.3f, new Vector3(0f, 0f, 10f)).OnComplete(() => {
			barell.chop.transform.DOScaleY(0.6f, 0.1f).OnComplete(() => {
				AudioManager.Instance.PlaySound("Cork");
				barell.chop.transform.DOLocalMoveY(3f, 0.2f).SetEase(Ease.InExpo).OnComplete(() => {
					AudioManager.Instance.PlaySound("Crow");
					AudioManager.Instance.PlaySound("Tap");
					barell.crow.DOFade(1f, 0.3f).OnComplete(() => {
						barell.crow.transform.DOLocalMove(new Vector2(-2.8f, 4.8f), 1.5f);
						barell.key.transform.DOLocalMove(new Vector3(barell.key.transform.localPosition.x, -2f,-0.01f), 0.5f).OnComplete(() => { 
							AudioManager.Instance.PlaySound("Blow");
							// This object's collider and the barrel drag are enabled only after
							// the key lands, and the key's landed position becomes its entity
							// start position.
							GetComponent<Collider2D>().enabled = true;
							barell.Activate();
							barell.keyEntity.startPosition = barell.keyEntity.transform.position;
						});
						barell.key.transform.DORotate(Vector3.zero, 0.4f);
					});
					barell.key.DOFade(1f, 0.3f);
					barell.crowKey.DOFade(0f, 0.4f);
					barell.chop.gameObject.SetActive(false);
				});
				barell.chop.transform.DOScale(new Vector3(0.5f, 3f, 1f), 0.1f);
			});
		});
	}
}
