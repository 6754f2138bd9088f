using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text that shows the game's text for its key.
/// </summary>
public class UILabel : MonoBehaviour {

    //ключ текста
    public string labelKey;

    /// <summary>
    /// Puts the text for labelKey into the Text beside it.
    /// </summary>
    public void UpdateLabel() {
        GetComponent<Text>().text = Localization.GetText(labelKey);
    }
}
