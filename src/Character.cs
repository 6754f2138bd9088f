/*
 * Opens a character window through UIManager at Start, depending on the stored pass state for this
 * object's level.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public Vector2 characterPosition;
    public Vector2 messagePosition;
    public string labelName;
    public UICharacterPages page;

    void Start()
    {
        ShowCharacter();
    }

    #region Private methods

    private void ShowCharacter()
    {
        // The window shows only when the pass state is not a multiple of three: 1 or 2 shows it,
        // while 0 or 3 skips it.
        if(PreferencesManager.Instance.GetPassState(GetComponent<LocationController>().GetLevelID()) % 3 != 0)
        {
            UIManager.Instance.ShowCharacterWindow(characterPosition, messagePosition, labelName, page);
        }
    }

    #endregion

}
