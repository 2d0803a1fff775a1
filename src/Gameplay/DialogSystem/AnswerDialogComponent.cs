/*
 * Adds and removes one answer option on a dialog answer node, pairing _text with a sentence node.
 * With _addOnStart set, the answer is added in Start and removed in OnDestroy; otherwise other
 * components call ShowAnswer and HideAnswer.
 */
using cherrydev;
using UnityEngine;

namespace Game.Gameplay.DialogSystem
{
    public class AnswerDialogComponent : MonoBehaviour
    {
        [SerializeField] private string _text;
        [SerializeField] private AnswerNode _answerNode;
        [SerializeField] private SentenceNode _sentenceNode;
        [SerializeField] private bool _addOnStart;

        private void Start()
        {
            if (_addOnStart)
            {
                ShowAnswer();
            }
        }

        public void ShowAnswer()
        {
            _answerNode.AddAnswer(_text, _sentenceNode);
        }
        
        public void HideAnswer()
        {
            _answerNode.RemoveAnswer(_text, _sentenceNode);
        }

        private void OnDestroy()
        {
            if(_addOnStart)
                HideAnswer();
        }
    }
}
