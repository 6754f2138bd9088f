/*
 * Using the heather on the head triggers the Sneeze animation and, after 0.8 s, fades in the key
 * with a short vertical stretch. The public sound methods play the sneeze clip, or play and stop
 * this object's AudioSource.
 */
using UnityEngine;
using DG.Tweening;

public class Level068Head : MonoBehaviour
{
	public Entity heatherEntity;
	public Animator headAnimator;
	public SpriteRenderer key;
	public TutorialStar starHeather;
	public TutorialStar starHead;

	AudioSource audioSource;
	
	void Start()
	{
		audioSource = GetComponent<AudioSource>();
		heatherEntity.onUse.AddAction(() =>
		{
			starHeather.Complete();
			starHead.Complete();
			headAnimator.SetTrigger("Sneeze");
			key.DOFade(1f, 0.2f).SetDelay(0.8f).OnStart(()=>
				{
					key.transform.DOScaleY(1.5f, 0.2f).OnComplete(() =>
						{
							key.transform.DOScaleY(1f, 0.2f);
						});
				});
		});

		starHeather.Show();
		starHead.Show();
	}

	public void SneezeSound()
	{
		AudioManager.Instance.PlaySound("Sneeze");
	}

	public void SnoreSound()
	{
		audioSource.Play();
	}

	public void StopSound()
	{
		audioSource.Stop();
	}
}
