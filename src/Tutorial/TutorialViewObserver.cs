/*
 * The explicit implementations keep StartGame and FinishGame off the class's public surface, so
 * they can only be reached through the interfaces, as GameManager does. Start shows the injected
 * view, and finish hides it.
 */
using Modules.GameManagement;

namespace Game.Tutorial
{
    /// <summary>
    /// Shows the tutorial while the game runs.
    /// </summary>
    public class TutorialViewObserver : IGameStartListener, IGameFinishListener
    {
        private readonly TutorialView _tutorialView;

        public TutorialViewObserver(TutorialView tutorialView)
        {
            _tutorialView = tutorialView;
        }

        void IGameStartListener.StartGame()
        {
            _tutorialView.Show();
        }

        void IGameFinishListener.FinishGame()
        {
            _tutorialView.Hide();
        }
    }
}
