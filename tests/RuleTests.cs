/*
 * Tests the rules behind the jobs one at a time, mostly by calling services from Get<T>() directly
 * rather than walking. They cover thrown errors, wrap-around and out-of-range indexes, refused
 * duplicates, the order in which quest chains unlock, which listener interfaces receive which
 * calls, and timer resume. Two small fakes, Usable and Listener, stand in for an interactable and
 * a game listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cherrydev;
using Game.Gameplay.Interaction;
using Game.GameEngine;
using Game.Meta.Inventory;
using Game.Meta.Quests;
using Game.Meta.Quests.UI;
using Host;
using Modules.Elementary.Time;
using Modules.GameManagement;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests : GameTest
    {
        [Fact]
        public void QuestStartedTwiceOrFinishedBeforeItsStartThrows()
        {
            StartGame();
            var quests = Get<QuestManager>();
            // Assert.Throws here requires exactly Exception, not a subclass. AskSomething is
            // already running after the start, and StillAskSomething was never started.
            Assert.Throws<Exception>(() => quests.StartQuest(QuestType.AskSomething));
            Assert.Throws<Exception>(() => quests.FinishQuest(QuestType.StillAskSomething));
            Assert.Throws<Exception>(() => Get<QuestCatalog>().FindQuest("NoSuchQuest"));
            // A freshly built StillAskQuest never had a view in the quest list, so removing it
            // throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => World.QuestList.RemoveView(new StillAskQuest(Get<QuestCatalog>().FindQuest("StillAskSomething"))));
        }

        [Fact]
        public void InventorySelectionRemovalAndTheWheelAtBothEnds()
        {
            var inventory = Get<Inventory>();
            foreach (var item in new[] { "Fish", "Gold", "Fish" })
                inventory.AddItem(World.Items[item]);
            // Before the game starts, number keys choose nothing.
            Do("key Alpha1");
            Assert.Null(inventory.ActiveItem);

            StartGame();
            // With three items, a positive wheel value moves back from index 0 and wraps to 2; a
            // negative one wraps forward from 2 to 0.
            Do("key Alpha1", "axis Mouse ScrollWheel 0.1", "wait 1");
            Assert.Equal(2, inventory.GetActiveItemIndex());
            Do("axis Mouse ScrollWheel -0.1", "wait 1", "axis Mouse ScrollWheel 0");
            Assert.Equal(0, inventory.GetActiveItemIndex());

            (InventoryItem item, int index) changed = default;
            inventory.ActiveItemChanged += (item, index) => changed = (item, index);
            // An out-of-range index still raises ActiveItemChanged with a null item and index 7,
            // and leaves nothing active.
            inventory.ActivateItem(7);
            Assert.Equal((null, 7), changed);
            Assert.Null(inventory.ActiveItem);

            // Only the first of the two Fish items is removed, leaving Gold then Fish. Removing
            // absent Pants prints a warning instead of throwing.
            inventory.RemoveItem("Fish");
            inventory.RemoveItem("Pants");
            Assert.Equal(new[] { "Gold", "Fish" }, Enumerable.Range(0, inventory.Count)
                .Select(i => inventory.TryGetItem(i, out var item) ? item.Name : null));
            Assert.Contains("Warning: Item Pants is not in inventory", Output());
        }

        [Fact]
        public void InteractStackRefusesADuplicateAndANonInteractable()
        {
            var component = World.Player.InteractComponent;
            var shown = new List<IInteractable>();
            // No StartGame here: the player's interact component is used directly.
            component.InteractableChanged += shown.Add;
            var usable = new Usable(true);
            component.AddInteractable(usable);
            component.AddInteractable(usable);
            component.AddInteractable(new Usable(false));
            // The second add of the same object and the add of a non-interactable one raise no
            // event, so only one entry is shown.
            Assert.Equal(new IInteractable[] { usable }, shown);
            Assert.Contains("You are trying to add existing interactable", Output());

            component.RemoveInteraction();
            // Removing the only interaction raises the event with null.
            Assert.Null(shown.Last());
        }

        [Fact]
        public void PrepareToFireKeepsEveryItemUntilAllAreThere()
        {
            StartGame();
            var inventory = Get<Inventory>();
            var quests = Get<QuestManager>();
            inventory.AddItem(World.Items["Gunpowder"]);
            inventory.AddItem(World.Items["Fuse"]);
            quests.StartQuest(QuestType.PrepareToFire);
            // With Gunpowder and Fuse but no Cannonball, visiting the cannon keeps both items and
            // leaves PrepareToFire running. Once all three are held, the visit takes every item
            // and starts CannonFire.
            Get<WorldPlaceInteractor>().StartVisit(WorldPlaceType.Cannon);
            Assert.Equal(2, inventory.Count);
            Assert.True(quests.IsQuestCompleting(QuestType.PrepareToFire));

            inventory.AddItem(World.Items["Cannonball"]);
            Get<WorldPlaceInteractor>().StartVisit(WorldPlaceType.Cannon);
            Assert.Equal(0, inventory.Count);
            Assert.True(quests.IsQuestCompleting(QuestType.CannonFire));
        }

        [Fact]
        public void TwoChainsStartStillAskSomethingAndTheThirdPrepareToFire()
        {
            StartGame();
            var quests = Get<QuestManager>();
            // Starts and at once finishes a bring quest, standing in for a whole chain.
            void Complete(QuestType bring)
            {
                quests.StartQuest(bring);
                quests.FinishQuest(bring);
            }

            // Trace: the first farmer chain starts StillAskSomething, and a second one completes
            // it. The seller chain starts it again, and the blacksmith chain, the third kind,
            // starts PrepareToFire instead.
            Complete(QuestType.Farmer_BringApple);
            Assert.True(quests.IsQuestCompleting(QuestType.StillAskSomething));
            Complete(QuestType.Farmer_BringApple);
            Assert.True(quests.IsQuestCompleted(QuestType.StillAskSomething));
            Complete(QuestType.Seller_BringPants);
            Assert.True(quests.IsQuestCompleting(QuestType.StillAskSomething));
            Assert.False(quests.IsQuestCompleting(QuestType.PrepareToFire));
            Complete(QuestType.Blacksmith_BringBear);
            Assert.True(quests.IsQuestCompleting(QuestType.PrepareToFire));
        }

        [Fact]
        public void ChainClosesItsLinkedQuestsAndHidesOtherOffersWhileItRuns()
        {
            StartGame();
            var quests = Get<QuestManager>();
            var dialog = World.Dialog;
            dialog.StartDialog(Graph("Blacksmith"), true);
            // Answer commands count from 1, so the index of the offer is shifted by one. If the
            // text were missing, IndexOf would give -1 and the command would be "answer 0".
            Do("key Return", $"answer {Array.IndexOf(Answers("Blacksmith"), "Can I help you?") + 1}", "key Return");
            Assert.False(dialog.IsDialogStarted);
            Assert.True(quests.IsQuestCompleting(QuestType.Blacksmith_GetGold));
            Assert.DoesNotContain("Can I help you?", Answers("Seller"));
            Assert.DoesNotContain("Can I help you?", Answers("Blacksmith"));

            quests.StartQuest(QuestType.Blacksmith_BringBear);
            quests.FinishQuest(QuestType.Blacksmith_BringBear);
            // After the bring quest finishes and one frame passes, GetGold is closed, its Gold
            // pickups are gone and Fuse is in the inventory. The seller's offer is back, but the
            // blacksmith's own is not.
            Do("wait 1");
            Assert.True(quests.IsQuestCompleted(QuestType.Blacksmith_GetGold));
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<InventoryItemInteraction>(), pickup => pickup.ItemConfig.name == "Gold");
            Assert.True(Get<Inventory>().FindItem("Fuse"));
            Assert.Contains("Can I help you?", Answers("Seller"));
            Assert.DoesNotContain("Can I help you?", Answers("Blacksmith"));
        }

        [Fact]
        public void ItemPlaceOffersItsPromptOnlyWithTheRightItemInHand()
        {
            StartGame();
            var inventory = Get<Inventory>();
            inventory.AddItem(World.Items["Gold"]);
            inventory.AddItem(World.Items["Pants"]);
            Get<QuestManager>().StartQuest(QuestType.Seller_BringPants);
            // The player's stack of interactables, read through its _interactables field. Peek
            // gives the one pushed last.
            var stack = World.Player.InteractComponent.Get<Stack<IInteractable>>("_interactables");

            // With Gold chosen, the seller offers one interactable. After stepping away, choosing
            // Pants and returning, the item dialog is pushed on top as a second entry.
            Do("key Alpha1");
            Walk("Horizontal", 1, 32);
            Walk("Vertical", 1, 32);
            Assert.Single(stack);
            Walk("Vertical", -1, 12);
            Do("key Alpha2");
            Walk("Vertical", 1, 12);
            Assert.Equal(2, stack.Count);
            Assert.IsType<WorldPlaceItemDialogComponent>(stack.Peek());
        }

        [Fact]
        public void RefusingTheWizardShowsTheBadEndingThenTheEndMenu()
        {
            Play("the wizard");
            // At the wizard, answer 2 refuses. The bad ending comic shows its first page, and
            // Return then opens the end menu.
            Do("key Return", "answer 2");
            Assert.Equal("bad ending comic, page 1", World.Comic.Get<UnityEngine.UI.Image>("_page").sprite.name);
            Assert.Contains("ChooseBadEnd", Output());
            Do("key Return");
            Assert.Equal(Modules.BaseUI.MenuType.GameEnd, World.MenuService.GetCurrentMenu);
        }

        [Fact]
        public void GameManagerHandsEachCallToItsKindOfListenerOnly()
        {
            // The listener implements only the init, pause and update interfaces, so the start,
            // resume and finish calls must not reach it.
            var manager = new GameObject("Manager").AddComponent<GameManager>();
            var listener = new Listener();
            manager.AddListener(listener);
            manager.InitGame();
            manager.StartGame();
            manager.PauseGame();
            manager.ResumeGame();
            manager.OnUpdate(0.5f);
            manager.FinishGame();
            Assert.Equal(new[] { "init", "pause", "update 0.5" }, listener.Calls);
        }

        [Fact]
        public void TimerKeepsItsTimeWhenStoppedAndEndsOnce()
        {
            // Trace: 0.6 played, then Stop, so the 5 second update is ignored. Play resumes at
            // 0.6, and 0.3 more makes 0.9 without ending. A reset on Play would leave 0.7 after
            // the two 0.2 updates, but the total passes 1 and ends exactly once.
            var timer = new Timer(1f);
            var ended = 0;
            timer.OnEnded += () => ended++;
            timer.Play();
            timer.OnUpdate(0.6f);
            timer.Stop();
            timer.OnUpdate(5f);
            timer.Play();
            timer.OnUpdate(0.3f);
            Assert.Equal(0, ended);
            timer.OnUpdate(0.2f);
            timer.OnUpdate(0.2f);
            Assert.Equal(1, ended);
            Assert.False(timer.IsPlaying);
        }

        /// <summary>
        /// The dialog graph of the DialogComponent named after the place, read from its
        /// _questDialog field.
        /// </summary>
        private DialogNodeGraph Graph(string place) =>
            UnityEngine.Object.FindObjectsOfType<DialogComponent>().Single(component => component.name == place)
                .Get<DialogNodeGraph>("_questDialog");

        /// <summary>
        /// Node 1 of that graph, taken as its answer node, as a list of answer texts.
        /// </summary>
        private string[] Answers(string place) =>
            ((AnswerNode)Graph(place).nodesList[1]).Answers.Select(answer => answer.Text).ToArray();

        /// <summary>
        /// Fake interactable whose CanInteract is fixed at construction.
        /// </summary>
        private sealed class Usable : IInteractable
        {
            public Usable(bool canInteract) => CanInteract = canInteract;

            public bool CanInteract { get; }
            public string Description => "Use";
            public KeyCode KeyCode => KeyCode.E;

            public void Interact()
            {
            }
        }

        /// <summary>
        /// Records each call it receives as text, in order.
        /// </summary>
        private sealed class Listener : IGameInitListener, IGamePauseListener, IUpdateGameListener
        {
            public readonly List<string> Calls = new List<string>();

            public void InitGame() => Calls.Add("init");
            public void PauseGame() => Calls.Add("pause");
            public void OnUpdate(float deltaTime) => Calls.Add($"update {deltaTime}");
        }
    }
}
