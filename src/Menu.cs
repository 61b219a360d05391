using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every screen. ButtonsList holds the Buttons under the menu by their objects' names,
/// inactive ones included.
/// </summary>
public class Menu : MonoBehaviour
{
    [HideInInspector]
    public Menu ParentMenu;
    public Dictionary<string, Button> ButtonsList = new Dictionary<string, Button>();

    // A menu with no Awake of its own, like CoinScoreTabs, gets its list here.
    void Awake()
    {
        UpdateButtonList();
    }

    public void UpdateButtonList()
    {
        ButtonsList.Clear();
        foreach (Button button in GetComponentsInChildren<Button>(true))
        {
            ButtonsList[button.gameObject.name] = button;
            button.MotherMenu = this;
        }
    }

    public void ResetAllButtons()
    {
        foreach (Button button in ButtonsList.Values)
            button.Reset();
    }
}
