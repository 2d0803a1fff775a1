using Modules.BaseUI;
using Modules.GameManagement;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.Core
{
    /// <summary>
    /// The pause key opens the pause menu and pauses the game when no menu is open, and closes it
    /// and resumes; only while pausing is allowed. The buttons on the pause and end menus go to
    /// the main menu.
    /// </summary>
    public class MenuController : MonoBehaviour
    {
        [SerializeField] private GameManager _gameManager;
        [SerializeField] private Button _pauseMainMenuButton;
        [SerializeField] private Button _gameEndMainMenuButton;
        [SerializeField] private KeyCode _pauseKey = KeyCode.Escape;
        [Inject] private MenuService _menuService;

        private bool _canPause = true;

        private void Awake()
        {
            _pauseMainMenuButton.onClick.AddListener(ResumeToMainMenu);
            _gameEndMainMenuButton.onClick.AddListener(ShowMainMenu);
        }

        public void CanPause(bool canPause)
        {
            _canPause = canPause;
        }

        private void Update()
        {
            if (!_canPause || !Input.GetKeyDown(_pauseKey))
            {
                return;
            }

            if (_menuService.GetCurrentMenu == MenuType.None)
            {
                _menuService.ShowMenu(MenuType.Pause);
                _gameManager.PauseGame();
            }
            else if (_menuService.GetCurrentMenu == MenuType.Pause)
            {
                _menuService.ShowMenu(MenuType.None);
                _gameManager.ResumeGame();
            }
        }

        private void ResumeToMainMenu()
        {
            _gameManager.ResumeGame();
            ShowMainMenu();
        }

        private void ShowMainMenu()
        {
            _menuService.ShowMenu(MenuType.MainMenu);
        }
    }
}
