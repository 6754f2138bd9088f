/*
 * A clickable cube that cycles YELLOW, RED, GREEN, BLUE and back to YELLOW. It tints its two faces
 * for each state and reports every change to the box controller. Clicks pass only while the
 * controller is not busy. ResetColor rolls a random state and then advances once through
 * ChangeColor, so the colour that ends up showing is the one after the roll.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level107Cube : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer cubeFace1;
    public SpriteRenderer cubeFace2;

    public Level107BoxController cubesController;

    public TutorialStar star;

    public Level107CubeColor cubeColor;

    private void Awake()
    {
        // Awake advances once from the inspector colour, so the first colour shown is the next one
        // in the cycle; this also runs a controller check.
        ChangeColor();
    }

    private void Start()
    {
        star.Show();
    }

    public void ChangeColor()
    {
        // Once the puzzle is complete, this method and ResetColor do nothing, so the faces keep
        // their last tint.
        if (!cubesController.IsComplete)
        {
            switch (cubeColor)
            {
                case Level107CubeColor.YELLOW:
                    cubeFace1.DOColor(Color.red, 0.2f);
                    cubeFace2.DOColor(Color.yellow, 0.2f);
                    cubeColor = Level107CubeColor.RED;
                    break;
                case Level107CubeColor.RED:
                    cubeFace1.DOColor(Color.green, 0.2f);
                    cubeFace2.DOColor(Color.blue, 0.2f);
                    cubeColor = Level107CubeColor.GREEN;
                    break;
                case Level107CubeColor.GREEN:
                    cubeFace1.DOColor(Color.blue, 0.2f);
                    cubeFace2.DOColor(Color.red, 0.2f);
                    cubeColor = Level107CubeColor.BLUE;
                    break;
                case Level107CubeColor.BLUE:
                    cubeFace1.DOColor(Color.yellow, 0.2f);
                    cubeFace2.DOColor(Color.green, 0.2f);
                    cubeColor = Level107CubeColor.YELLOW;
                    break;
            }
            cubesController.CheckCubes();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(!cubesController.IsBusy)
        { 
            star.Complete();
            AudioManager.Instance.PlaySound("Tap");
            ChangeColor();
        }
    }

    public void ResetColor()
    {
        if (!cubesController.IsComplete)
        {
            // The integer Random.Range excludes 4, so the roll is 0 to 3. For example, a roll of 0
            // sets RED and ChangeColor moves it to GREEN, while a roll of 3 sets YELLOW and ends
            // on RED.
            switch (Random.Range(0, 4))
            {
                case 0:
                    cubeColor = Level107CubeColor.RED;
                    break;
                case 1:
                    cubeColor = Level107CubeColor.GREEN;
                    break;
                case 2:
                    cubeColor = Level107CubeColor.BLUE;
                    break;
                case 3:
                    cubeColor = Level107CubeColor.YELLOW;
                    break;
            }
            ChangeColor();
        }
    }
}
