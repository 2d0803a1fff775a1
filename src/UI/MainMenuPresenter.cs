using System;
using Modules.BaseUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.UI
{
    /// <summary>
    /// The main menu's start button closes the menu and raises Clicked.
    /// </summary>
    public class MainMenuPresenter : MonoBehaviour
    {
        [SerializeField] private Button _startButton;
        [Inject] private MenuService _menuService;

        public event Action Clicked;

        private void Awake()
        {
            _startButton.onClick.AddListener(OnStartClicked);
        }

        private void OnStartClicked()
        {
            _menuService.ShowMenu(MenuType.None);
            Clicked?.Invoke();
        }
    }
}
