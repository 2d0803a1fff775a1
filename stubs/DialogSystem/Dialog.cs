// Stand-in for cherrydev's dialog graphs: a graph of sentence and answer nodes, and the behaviour
// that walks it, printing each sentence and the answers on offer in place of the dialog panel.
// StartDialog(graph, closeAtEnd): when closeAtEnd is true, the next key on a sentence with nothing
// after it ends the dialog; when false, the last sentence stays until EndDialog is called, so a
// dialog that must end through its own functions (the wizard's ending) cannot be skipped past.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace cherrydev
{
    public abstract class Node : ScriptableObject
    {
    }

    public class DialogNodeGraph : ScriptableObject
    {
        /// <summary>The dialog starts at the first node.</summary>
        public List<Node> nodesList;
    }

    public class SentenceNode : Node
    {
        public string CharacterName;
        public string Sentence;
        public Node ChildNode;
        /// <summary>The bound function called when the dialog reaches this sentence; empty for none.</summary>
        public string ExternalFunctionName;
    }

    [Serializable]
    public class Answer
    {
        public string Text;
        public SentenceNode Node;
    }

    public class AnswerNode : Node
    {
        public List<Answer> Answers;

        public void AddAnswer(string text, SentenceNode node)
        {
            if (!Answers.Any(answer => answer.Text == text && answer.Node == node))
                Answers.Add(new Answer { Text = text, Node = node });
        }

        public void RemoveAnswer(string text, SentenceNode node) =>
            Answers.RemoveAll(answer => answer.Text == text && answer.Node == node);
    }

    public class DialogBehaviour : MonoBehaviour
    {
        [SerializeField] private KeyCode _nextSentenceKey = KeyCode.Return;

        public UnityEvent onDialogStarted;
        public UnityEvent onDialogFinished;

        private readonly Dictionary<string, Action> _functions = new Dictionary<string, Action>();
        private bool _closeAtEnd;

        public bool IsDialogStarted { get; private set; }
        public Node CurrentNode { get; private set; }

        public void BindExternalFunction(string functionName, Action function) => _functions[functionName] = function;

        public void StartDialog(DialogNodeGraph graph, bool closeAtEnd)
        {
            if (graph.nodesList.Count == 0)
                return;
            _closeAtEnd = closeAtEnd;
            var wasStarted = IsDialogStarted;
            IsDialogStarted = true;
            if (!wasStarted)
                onDialogStarted.Invoke();
            GoTo(graph.nodesList[0]);
        }

        public void EndDialog()
        {
            if (!IsDialogStarted)
                return;
            IsDialogStarted = false;
            CurrentNode = null;
            Debug.Log("[dialog] ended");
            onDialogFinished.Invoke();
        }

        /// <summary>Takes the answer at this index (from 0) of the answers on offer.</summary>
        public void SelectAnswer(int index)
        {
            if (CurrentNode is AnswerNode answerNode && index >= 0 && index < answerNode.Answers.Count)
                GoTo(answerNode.Answers[index].Node);
        }

        private void Update()
        {
            if (!IsDialogStarted || !(CurrentNode is SentenceNode sentence) || !Input.GetKeyDown(_nextSentenceKey))
                return;
            if (sentence.ChildNode != null)
                GoTo(sentence.ChildNode);
            else if (_closeAtEnd)
                EndDialog();
        }

        private void GoTo(Node node)
        {
            CurrentNode = node;
            if (node is AnswerNode answerNode)
            {
                for (var i = 0; i < answerNode.Answers.Count; i++)
                    Debug.Log($"[dialog] {i + 1}. {answerNode.Answers[i].Text}");
                return;
            }
            var sentence = (SentenceNode)node;
            Debug.Log($"[dialog] {sentence.CharacterName}: {sentence.Sentence}");
            if (string.IsNullOrEmpty(sentence.ExternalFunctionName))
                return;
            if (_functions.TryGetValue(sentence.ExternalFunctionName, out var function))
                function();
            else
                Debug.LogWarning($"No function bound to {sentence.ExternalFunctionName}");
        }
    }
}
