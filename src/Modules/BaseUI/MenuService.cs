/*
 * Tracks one current MenuType and maps MainMenu, Pause and GameEnd to scene objects. ShowMenu
 * turns off the previous menu's object, records the new type, turns its object on, and then raises
 * MenuChanged with the old and new types. None has no object, so showing None simply closes the
 * open menu.
 */
using System;
using UnityEngine;

namespace Modules.BaseUI
{
    /// <summary>
    /// Keeps one menu open at a time and reports each switch after it is made.
    /// </summary>
    public class MenuService : MonoBehaviour
    {
        [SerializeField] private GameObject _mainMenu;
        [SerializeField] private GameObject _pauseMenu;
        [SerializeField] private GameObject _gameEndMenu;

        public MenuType GetCurrentMenu { get; private set; } = MenuType.None;

        public event Action<MenuType, MenuType> MenuChanged;

        public void ShowMenu(MenuType menuType)
        {
            var previousMenu = GetCurrentMenu;
            GetMenu(previousMenu)?.SetActive(false);
            GetCurrentMenu = menuType;
            GetMenu(menuType)?.SetActive(true);
            // This event is raised even when the new menu equals the old one.
            MenuChanged?.Invoke(previousMenu, menuType);
        }

        private GameObject GetMenu(MenuType menuType)
        {
            switch (menuType)
            {
                case MenuType.MainMenu: return _mainMenu;
                case MenuType.Pause: return _pauseMenu;
                case MenuType.GameEnd: return _gameEndMenu;
                default: return null;
            }
        }
    }
}
