using System.Collections.Generic;

/// <summary>
/// The game's texts by key, as the scene or the host fills them.
/// </summary>
public static class Localization {

    //тексты по ключу
    public static readonly Dictionary<string, string> texts = new Dictionary<string, string>();

    /// <summary>
    /// The text for the key; a key with no text shows as itself.
    /// </summary>
    public static string GetText(string key) {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
