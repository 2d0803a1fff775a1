/*
 * Quest asset for the wizard conversation: the dialog graph to play and the two external function
 * names under which TalkToWizardQuest binds its good and bad ending handlers.
 */
using cherrydev;
using UnityEngine;
using Game.Core;

namespace Game.Meta.Quests.Content.FireToCupola
{
    [CreateAssetMenu(menuName = "Quests/New TalkToWizardQuestConfig", fileName = "TalkToWizardQuestConfig", order = 0)]
    public class TalkToWizardQuestConfig : QuestConfig
    {
        public string GoodEndKey;
        public string BadEndKey;

        public DialogNodeGraph DialogNodeGraph;

        public override Quest InstantiateQuest() =>
            new TalkToWizardQuest(this);
    }
}
