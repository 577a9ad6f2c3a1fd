/*
 * Shows and hides four UI parts: the message and the clue image switch directly, while the
 * indicator text and image follow deadlines in game time. Each indicator call sets its deadlines
 * and runs Update at once, so the change shows in the same frame. Later frames' Updates hide a
 * part once its time is up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tour's message, clue, indicator and sprite; timed parts hide themselves.
/// </summary>
public class UIController : MonoBehaviour
{
    public enum Sprites {FollowDORRODOR, TouchHand};

    public Text MessageText;
    public Image ClueImage;
    public Text IndicatorText;
    public Image IndicatorImage;
    public Sprite[] IndicatorSprites;

    private float _indicatorHideTime, _spriteShowTime, _spriteHideTime;

    public void ShowMessage(string message)
    {
        MessageText.text = message;
        MessageText.gameObject.SetActive(true);
    }

    public void HideMessage()
    {
        MessageText.gameObject.SetActive(false);
    }

    public void ShowMessageClue()
    {
        ClueImage.gameObject.SetActive(true);
    }

    public void HideMessageClue()
    {
        ClueImage.gameObject.SetActive(false);
    }

    public void ShowTextIndicatorWithText(string text, float seconds, string subText = "")
    {
        IndicatorText.text = text + "\n" + subText;
        _indicatorHideTime = Time.time + seconds;
        Update();
    }

    public void ShowSprite(Sprites sprite, float seconds, float delay)
    {
        IndicatorImage.sprite = IndicatorSprites[(int)sprite];
        _spriteShowTime = Time.time + delay;
        _spriteHideTime = _spriteShowTime + seconds;
        Update();
    }

    public void HideAllIndicators()
    {
        _indicatorHideTime = 0f;
        _spriteHideTime = 0f;
        Update();
    }

    private void Update()
    {
        IndicatorText.gameObject.SetActive(Time.time < _indicatorHideTime);
        // The image shows on the half-open span [show, hide): ShowSprite(TouchHand, 3, 1) at time
        // 10 shows it from 11 until just before 14.
        IndicatorImage.gameObject.SetActive(Time.time >= _spriteShowTime && Time.time < _spriteHideTime);
    }
}
