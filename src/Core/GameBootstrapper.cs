/*
 * Drives the game's lifecycle from the scene. On Start it registers the game listeners with the
 * game manager, initializes the game and shows the main menu. A main-menu click starts the game.
 * Returning to the main menu, or the start of the end comic, finishes it. Between start and
 * finish, each frame's delta time goes to the game manager.
 */
using Game.Gameplay.Player;
using Game.Meta;
using Game.Meta.Quests;
using Game.UI;
using Modules.BaseUI;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Core
{
    public class GameBootstrapper : MonoBehaviour
    {
        [SerializeField] private GameListenerInstaller _gameListenerInstaller;
        [SerializeField] private GameManager _gameManager;

        [Inject] private ComicController _comicController;
        [Inject] private QuestManager _questModule;
        [Inject] private HudService _hudService;
        [Inject] private MenuService _menuService;
        [Inject] private MainMenuPresenter _mainMenuPresenter;

        private bool _isStarted;

        private void Start()
        {
            // Listeners are registered before InitGame so that the init call reaches them.
            _gameListenerInstaller.Install();
            _gameManager.InitGame();
            _mainMenuPresenter.Clicked += StartGame;
            _menuService.ShowMenu(MenuType.MainMenu);
            // Subscribed after the first ShowMenu, so a MenuChanged raised by that call cannot
            // finish a game that never started.
            _menuService.MenuChanged += OnMenuChanged;
            _comicController.EndComicStarted += OnEndComicStarted;
        }

        /// <summary>
        /// Only the first start shows the opening comic and gives the first quest; restarts from
        /// the main menu skip both.
        /// </summary>
        private bool _isFirstStarted = true;
        
        public void StartGame()
        {
            _gameManager.StartGame();
            if (_isFirstStarted)
            {
                _comicController.ShowStartComic();
                _questModule.StartQuest(QuestType.AskSomething);
                _isFirstStarted = false;
            }
            _hudService.Show(HudType.Compass);
            _hudService.Show(HudType.Inventory);
            // Gates Update so the game manager ticks only between StartGame and FinishGame.
            _isStarted = true;
        }

        public void FinishGame()
        {
            _gameManager.FinishGame();
            _isStarted = false;
        }

        private void Update()
        {
            if(!_isStarted) { return; }
            _gameManager.OnUpdate(Time.deltaTime);
        }

        private void OnMenuChanged(MenuType prevMenu, MenuType newMenu)
        {
            if (newMenu == MenuType.MainMenu)
            {
                FinishGame();
            }
        }

        private void OnEndComicStarted()
        {
            FinishGame();
        }
    }
}
