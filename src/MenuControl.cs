using UnityEngine;

/// <summary>
/// Opens screens: ShowMenu instantiates the menu prefab of that name.
/// </summary>
public class MenuControl : MonoBehaviour
{
    public static MenuControl GeneralMenuControl;
    public Menu[] Menus;

    void Awake()
    {
        GeneralMenuControl = this;
    }

    public Menu ShowMenu(string name)
    {
        foreach (Menu menu in Menus)
            if (menu.gameObject.name == name)
                return Instantiate(menu.gameObject).GetComponent<Menu>();
        Debug.Log("No menu " + name);
        return null;
    }
}
