/*
 * Three comics, each a list of sprites, share one Image. ShowComic loads a list, shows its first
 * page, opens the view and raises ComicStarted. Update then moves one page forward on each press
 * of the key, and after the last page it closes the view and raises ComicFinished. The two end
 * comics also raise EndComicStarted, after ComicStarted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.BaseUI
{
    /// <summary>
    /// Shows a comic's pages in turn; the player turns a page with the key, and after the last
    /// page the comic closes.
    /// </summary>
    public class ComicController : MonoBehaviour
    {
        [SerializeField] private GameObject _view;
        [SerializeField] private Image _page;
        [SerializeField] private List<Sprite> _startComic;
        [SerializeField] private List<Sprite> _goodEndComic;
        [SerializeField] private List<Sprite> _badEndComic;
        [SerializeField] private KeyCode _nextPageKey = KeyCode.Return;

        private List<Sprite> _pages;
        private int _pageIndex;

        public bool IsComicShowing { get; private set; }

        public event Action ComicStarted;
        public event Action ComicFinished;
        public event Action EndComicStarted;

        public void ShowStartComic()
        {
            ShowComic(_startComic);
        }

        public void ShowGoodEnd()
        {
            ShowComic(_goodEndComic);
            EndComicStarted?.Invoke();
        }

        public void ShowBadEnd()
        {
            ShowComic(_badEndComic);
            EndComicStarted?.Invoke();
        }

        private void ShowComic(List<Sprite> pages)
        {
            _pages = pages;
            _pageIndex = 0;
            // An empty list throws here, so each comic needs at least one sprite.
            _page.sprite = _pages[0];
            _view.SetActive(true);
            IsComicShowing = true;
            ComicStarted?.Invoke();
        }

        private void Update()
        {
            if (!IsComicShowing || !Input.GetKeyDown(_nextPageKey))
            {
                return;
            }

            // With 3 pages, the first two presses move the index to 1 and 2. The third press makes
            // it 3, which equals Count, so the comic closes.
            _pageIndex++;
            if (_pageIndex < _pages.Count)
            {
                _page.sprite = _pages[_pageIndex];
                return;
            }

            IsComicShowing = false;
            _view.SetActive(false);
            ComicFinished?.Invoke();
        }
    }
}
