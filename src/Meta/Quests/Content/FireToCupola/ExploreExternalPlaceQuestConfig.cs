/*
 * Asset, creatable from the editor menu, that holds the follow-up quest type and a dialog graph.
 * Each InstantiateQuest call builds a new ExploreExternalPlaceQuest bound to this config.
 */
using cherrydev;
using DG.Tweening;
using Game.Audio;
using UnityEngine;

namespace Game.Meta.Quests.Content.FireToCupola
{
    [CreateAssetMenu(menuName = "Quests/New ExploreExternalPlaceQuestConfig", fileName = "ExploreExternalPlaceQuestConfig")]
    public class ExploreExternalPlaceQuestConfig : QuestConfig
    {
        public DialogNodeGraph FinishDialog;
        public QuestType NextQuest;
        public override Quest InstantiateQuest() => new ExploreExternalPlaceQuest(this);
    }
}
