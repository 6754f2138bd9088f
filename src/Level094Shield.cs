/*
 * A shield that slides up to uncover a button when the device is held upside down during the
 * clock's sand run. While sand runs, Update turns Input.acceleration into an angle and spends a
 * 0.3-second budget whenever that angle is between 160 and 200 degrees. When the budget is spent,
 * onTillComplete completes the clock, moves the shield and enables the button, and this component
 * disables itself.
 */
using UnityEngine;
using DG.Tweening;

public class Level094Shield : MonoBehaviour
{
    public EngineEvent onTillComplete;
    public Level094Clock clockController;
    public Collider2D button;
    public TutorialStar starBtn;

    /// <summary>
    /// Written once at Start and never read.
    /// </summary>
    Vector3 currentAcceleration = Vector3.zero;

    private bool isComplete = false;
    float timeToShake = 0.3f;
    private void Awake()
    {
        onTillComplete = new EngineEvent();
    }
    private void Start()
    {
        currentAcceleration = Input.acceleration;
        onTillComplete.AddAction(() =>
        {
            AudioManager.Instance.PlaySound("DragWood");
            isComplete = true;
            clockController.Complete();
            transform.DOLocalMoveY(0.55f, 0.5f).OnComplete(() => 
            {
                button.enabled = true;
            });
        });
        starBtn.Show();
    }

    private void Update()
    {
        if (!isComplete && clockController.IsActiveSand)
        {
            float angle = Mathf.Atan2(Input.acceleration.x * Mathf.PI, Input.acceleration.y * Mathf.PI);
            // Scaling both axes by π leaves Atan2 unchanged. Upside down, with x 0 and y 1, gives
            // 0+180 = 180 and passes the check, while upright, with y -1, gives 180+180 = 360.
            angle = angle * Mathf.Rad2Deg + 180;
          
            if (angle > 160 && angle < 200 && timeToShake > 0)
            {
                timeToShake -= Time.deltaTime;
            }
            if (timeToShake <= 0)
            {
                CompleteTill();
                enabled = false;
            }
        }
    }

    private void CompleteTill()
    {
        if(onTillComplete != null)
        {
            onTillComplete.Execute();
        }
    }
}
