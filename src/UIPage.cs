/*
 * Holds a page's value and the page that precedes it.
 */
using UnityEngine;

public class UIPage : MonoBehaviour {
    public UIPage previousPage;
    public UIManager.Page page;
}
