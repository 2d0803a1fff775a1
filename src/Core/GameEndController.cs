/*
 * Ends the current dialog and plays the bad or good ending comic, then opens the game-end menu
 * once that comic finishes.
 */
using cherrydev;
using Modules.BaseUI;
using UnityEngine;
using Zenject;

namespace Game.Core
{
    public class GameEndController : MonoBehaviour
    {
        [Inject] private MenuService _menuService;
        [Inject] private DialogBehaviour _dialogBehaviour;
        [Inject] private ComicController _comicController;

        public void ChooseBadEnd()
        {
            _dialogBehaviour.EndDialog();
            // Removed again in OnComicFinished, so only the first ComicFinished after an ending is
            // chosen opens the game-end menu.
            _comicController.ComicFinished += OnComicFinished;
            _comicController.ShowBadEnd();
            Debug.Log("ChooseBadEnd");
        }

        public void ChooseGoodEnd()
        {
            _dialogBehaviour.EndDialog();
            _comicController.ComicFinished += OnComicFinished;
            _comicController.ShowGoodEnd();
            Debug.Log("ChooseGoodEnd");
        }

        private void OnComicFinished()
        {
            _menuService.ShowMenu(MenuType.GameEnd);
            _comicController.ComicFinished -= OnComicFinished;
        }
    }
}
