/// <summary>
/// The pages of the character window; the value indexes its pages.
/// </summary>
public enum UICharacterPages {
    messagePage,
    ratePage
}
