/*
 * Call-and-response rhythm puzzle. Each entry of validValue is a digit string naming which tamtams
 * to play. PlayMusic plays the current pattern and then accepts input, and PutValue checks taps
 * against it. Each correct round speeds up the beat, a mistake replays the same pattern, and
 * finishing the last pattern completes the level.
 */
using System;
using System.Collections;
using UnityEngine;


public class Level061ButtonController : MonoBehaviour
{
    public bool IsActive { private set; get; }
    public string[] validValue;
    public EngineEvent onComplete;
    public EngineEvent notCorrectValue;
    public EngineEvent onAllComplete;
    public Level061Tamtam[] tamtams;
    public LocationController controller;

    private int valueState;
    private string currentValue;
    private float beatGap = 1f;

    /// <summary>
    /// The events are created in Awake so other components can subscribe in their Start.
    /// </summary>
    private void Awake()
    {
        onComplete = new EngineEvent();
        notCorrectValue = new EngineEvent();
        onAllComplete = new EngineEvent();

        IsActive = false;
    }

    private void Start()
    {
        onAllComplete.AddAction(OnAllComplete);

        StartCoroutine(PlayMusic());
    }

    /// <summary>
    /// Appends the tapped value and compares it against the current pattern as a prefix. For target
    /// "0213", input "02" passes and waits for more, "03" fails, and "0213" completes the round.
    /// </summary>
    public void PutValue(string value)
    {
        currentValue += value;

        // This length check also keeps the Substring below from throwing on input longer than the
        // target.
        if (currentValue.Length > validValue[valueState].Length)
            NotCorrect();
        else
        {
            if (!validValue[valueState].Substring(0, currentValue.Length).Equals(currentValue))
                NotCorrect();
            else
            {
                if (validValue[valueState].Equals(currentValue))
                {
                    // Input is locked until PlayMusic finishes replaying or playing the next
                    // pattern.
                    IsActive = false;
                    if (valueState == validValue.Length - 1)
                    {
                        onAllComplete.Execute();
                    }
                    else
                    {
                        valueState += 1;
                        // Each solved round shortens the gap between beats by 0.2 s: 1.0, then
                        // 0.8, then 0.6 s.
                        beatGap -= 0.2f;
                        onComplete.Execute();
                        // Cleared for the next pattern. On the final pattern it is not cleared,
                        // but input stays locked.
                        currentValue = string.Empty;
                        StartCoroutine(PlayMusic());
                    }
                    AudioManager.Instance.PlaySound("Magic");
                }
                    
            }
        }
    }

    /// <summary>
    /// Resets the input and replays the same pattern at the same speed.
    /// </summary>
    private void NotCorrect()
    {
        IsActive = false;
        AudioManager.Instance.PlaySound("Error");
        currentValue = string.Empty;
        notCorrectValue.Execute();
        StartCoroutine(PlayMusic());
    }

    public IEnumerator PlayMusic()
    {
        // The 2 s pause lets the player's feedback sound finish before the pattern plays.
        yield return new WaitForSeconds(2f);

        for (int a = 0; a < validValue[valueState].Length; a++)
        {
            // Each character is parsed as an index into tamtams, so "021" plays tamtams 0, 2 and
            // 1. A non-digit character or an index past the array would throw here.
            tamtams[int.Parse(validValue[valueState].Substring(a, 1))].MakeSound();
            yield return new WaitForSeconds(beatGap);
        }

        // The player can respond only after the whole pattern has played.
        IsActive = true;
    }

    private void OnAllComplete()
    {
        for (int a = 0; a < tamtams.Length; a++)
            tamtams[a].star.Complete();

        controller.CompleteLevel();
        enabled = false;
    }
}
