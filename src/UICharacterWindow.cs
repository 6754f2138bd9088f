/*
 * Places a character, optionally with a sized speech bubble, and shows one of its pages:
 * ShowCharacter hides every page, activates the chosen one, fills the message when needed, then
 * shows the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacterWindow : UIWindow {
    public Transform charcher;
    public Transform messageWrapper;
    public Transform messageBg;
    public Text messageText;
    public UILabel label;

    public GameObject[] pages;

    public static UICharacterWindow Instance { get; private set; }

    private void OnEnable() {
        if (Instance == null)
            Instance = this;
    }

    /// <summary>
    /// Событие проигрывается после закрытия окна
    /// </summary>
    /// <param name="onCloseWindow"></param>
    public void AddedEvents(EngineEvent onCloseWindow) {
        // A null argument leaves the current onClose unchanged; a non-null one replaces it rather
        // than adding to it.
        if (onCloseWindow != null) {
            onClose = onCloseWindow;
        }
    }

    /// <summary>
    /// Показать Персонажа с сообщение в позиции
    /// </summary>
    /// <param name="characterPosition"></param>
    /// <param name="messageWrapperPosition"></param>
    /// <param name="labelKey"></param>
    public void ShowCharacter(Vector2 characterPosition, Vector2 messageWrapperPosition, string labelKey, UICharacterPages page) {
        for (int i = 0; i < pages.Length; i++) {
            pages[i].SetActive(false);
        }

        switch (page)
        {
            case UICharacterPages.messagePage:
                // Casting the page to int as the array index means pages must be ordered as the
                // enum values are.
                pages[(int)page].SetActive(true);

                this.label.labelKey = labelKey;
                this.label.UpdateLabel();

                charcher.position = characterPosition;
                messageWrapper.position = messageWrapperPosition;

                // Width stays 230 and height gets 20 of padding: a preferredHeight of 60 gives a
                // 230 by 80 background.
                messageBg.GetComponent<RectTransform>().sizeDelta = new Vector2(230, messageText.preferredHeight + 20);
                break;

            case UICharacterPages.ratePage:
                pages[(int)page].SetActive(true);

                charcher.position = characterPosition;
                break;
        }

        Show();
    }
}
