/*
 * Plays each job from start to finish through the host's text commands (keys, axes, clicks, waits,
 * answers and sliders). It then checks world objects, the Look summary and the lines the game
 * prints, such as the "[sound]" reports. Walk sets an axis, waits a number of frames and sets the
 * axis back to zero, so distances are counted in frames. Fields are read by name through
 * Get<T>(name), and the later tests follow the shared playthrough script through Play.
 */
using System.Linq;
using Game.Audio;
using Game.Core;
using Game.Gameplay.ResourcesStorage;
using Game.Meta.Inventory;
using Game.Meta.Quests;
using Game.Meta.Quests.Content.FireToCupola;
using Host;
using Modules.BaseUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One test for each job in JOBS.md, played as the player plays it.
    /// </summary>
    public class JobTests : GameTest
    {
        /// <summary>
        /// Checks that one click on Start closes the menu and starts the comic, the AskSomething
        /// quest and all four HUD parts, while movement stays locked until Return closes the comic.
        /// </summary>
        [Fact]
        public void StartButtonStartsTheComicTheFirstQuestAndTheHud()
        {
            Assert.Equal(MenuType.MainMenu, World.MenuService.GetCurrentMenu);
            Do("click Start");

            Assert.Equal(MenuType.None, World.MenuService.GetCurrentMenu);
            Assert.True(World.Comic.IsComicShowing);
            Assert.True(Get<QuestManager>().IsQuestCompleting(QuestType.AskSomething));
            Assert.Contains("[sound] QuestStartedSound", Output());
            Assert.All(new Component[] { World.Compass, World.InventoryView, World.QuestList, World.Tutorial },
                hud => Assert.True(hud.gameObject.activeSelf));
            Assert.False(World.Player.MovementInput.IsEnable);

            Do("key Return");
            Assert.False(World.Comic.IsComicShowing);
            Assert.True(World.Player.MovementInput.IsEnable);
        }

        [Fact]
        public void EscapePausesAndResumesAndTheMainMenuFinishesTheGame()
        {
            StartGame();
            Do("wait 5", "key Escape");
            Assert.Equal(MenuType.Pause, World.MenuService.GetCurrentMenu);
            Assert.False(World.Player.MovementInput.IsEnable);
            // With the pause menu open, the farmer's animation speed, the windmill speed and the
            // smoke particles must all be halted, not just player input.
            Assert.Equal(0f, World.FarmerAnimancer.CurrentState.Speed);
            Assert.Equal(0f, World.Windmill.Speed);
            Assert.True(World.Smoke.isPaused);

            Do("key Escape");
            Assert.Equal(MenuType.None, World.MenuService.GetCurrentMenu);
            Assert.True(World.Player.MovementInput.IsEnable);
            Assert.Equal(1f, World.FarmerAnimancer.CurrentState.Speed);
            Assert.Equal(1f, World.Windmill.Speed);
            Assert.True(World.Smoke.isPlaying);

            // Escape reopens the pause menu so that its PauseToMainMenu button can be clicked.
            Do("key Escape", "click PauseToMainMenu");
            Assert.Equal(MenuType.MainMenu, World.MenuService.GetCurrentMenu);
            Assert.False(World.Smoke.isPlaying);
            // A second Start skips the comic: movement is enabled at once.
            Do("click Start");
            Assert.False(World.Comic.IsComicShowing);
            Assert.True(World.Player.MovementInput.IsEnable);
            Assert.Equal(1f, World.Windmill.Speed);

            // After the new start each place is reported once and the quest list follows the quests.
            Walk("Horizontal", -1, 64);
            // Output() has not been called before in this test, so this text covers both starts.
            // The "existing interactable" check therefore proves that no place was added twice
            // across the restart.
            var output = Output();
            Assert.Contains("Add interactable Fishing", output);
            Assert.DoesNotContain("existing interactable", output);
            Walk("Horizontal", 1, 32);
            Walk("Vertical", 1, 32);
            // E opens the farmer's dialog, Return moves past its opening line, and answer 1 takes
            // the first answer, which starts the apple quest (see the NPC test below).
            Do("key E", "key Return", "answer 1");
            Assert.Contains("Get the apple for the farmer", Program.Look(World));

            // With pausing switched off, Escape must leave the current menu at None.
            Get<MenuController>().CanPause(false);
            Do("key Escape");
            Assert.Equal(MenuType.None, World.MenuService.GetCurrentMenu);
        }

        [Fact]
        public void PlayerWalksTurnsJumpsAndLandsWithTheCameraFollowing()
        {
            StartGame();
            var camera = World.Camera.transform.position;
            // The player runs forward for 20 frames. Assert.Equal with precision 1 then compares z
            // rounded to one decimal place, so the player must stop within rounding of 5 once the
            // axis is released.
            Do("axis Vertical 1", "wait 20");
            Assert.Equal("MainHero_Run", Clip());
            Do("axis Vertical 0", "wait 1");
            Assert.Equal(5f, World.Player.transform.position.z, 1);
            Assert.True(World.Camera.transform.position.z > camera.z + 3);
            Assert.Equal("MainHero_Idle", Clip());

            Walk("Horizontal", 1, 10);
            // After 10 frames of Horizontal 1 the player must face almost exactly along +x.
            Assert.True(World.Player.transform.forward.x > 0.99f);
            Assert.Contains("[sound] FootstepSound", Output());

            Do("key Space", "wait 3");
            Assert.True(World.Player.transform.position.y > 0.3f);
            Assert.Contains("[sound] JumpSound 0.2", Output());
            // Starts the list from the clip three frames after the jump. Over 20 more frames, a
            // name is appended only when it differs from the last one, so the expected list is
            // exactly the order Jump2, Fly, Idle.
            var clips = new System.Collections.Generic.List<string> { Clip() };
            var peak = 0f;
            for (var frame = 0; frame < 20; frame++)
            {
                Do("wait 1");
                peak = System.Math.Max(peak, World.Player.transform.position.y);
                if (clips.Last() != Clip())
                    clips.Add(Clip());
            }
            Assert.Equal(new[] { "MainHero_Jump2", "MainHero_Fly", "MainHero_Idle" }, clips);
            Assert.InRange(peak, 1f, 2f);
            // The player must land back on exactly y = 0, not merely close to it.
            Assert.Equal(0f, World.Player.transform.position.y);
        }

        [Fact]
        public void LookingAtThePosterPromptsItsKeyAndTheKeyUsesIt()
        {
            StartGame();
            // A pickup in front of the poster is offered once it can be taken, and the poster when
            // it goes.
            Get<QuestInventoryItemService>().TryFindItem("Apple", out var apple);
            // The apple's orchard spot is saved so that it can be put back later, which uncovers
            // the poster again.
            var orchard = apple.transform.position;
            apple.transform.position = new Vector3(16, 0, -2.5f);
            Walk("Horizontal", 1, 64);
            Do("wait 2");
            // The moved apple is not yet offered, because it has not been activated; the check is
            // made before Activate.
            Assert.DoesNotContain("prompt:", Program.Look(World));
            apple.Activate();
            Do("wait 2");
            Assert.Equal("Take", Text(World.Interaction, "interactionDescriptionLabel"));
            apple.transform.position = orchard;
            Do("wait 5");
            Assert.True(World.Interaction.gameObject.activeSelf);
            Assert.Equal("E", Text(World.Interaction, "interactionKeyLabel"));
            Assert.Equal("Read the poster", Text(World.Interaction, "interactionDescriptionLabel"));

            // Twelve frames to the left take the player out of range, which hides the whole prompt
            // panel; twelve frames to the right bring the player back.
            Walk("Horizontal", -1, 12);
            Do("wait 5");
            Assert.False(World.Interaction.gameObject.activeSelf);

            Walk("Horizontal", 1, 12);
            // While the interact component is deactivated, E must not read the poster.
            World.Player.InteractComponent.Deactivate();
            Do("wait 5", "key E");
            Assert.DoesNotContain("PosterSound", Output());
            World.Player.InteractComponent.Activate();
            Do("key E");
            var output = Output();
            Assert.Contains("[sound] InteractionSound", output);
            Assert.Contains("[sound] PosterSound", output);
            // Once the poster has been read, its compass icon is gone.
            Assert.DoesNotContain("Poster", CompassIcons());
        }

        [Fact]
        public void InventoryFillsFourSlotsAndKeysAndTheWheelSelect()
        {
            StartGame();
            var inventory = Get<Inventory>();
            // These four items fill all four slots, so taking the apple afterwards must be
            // refused: the count stays 4 and there is no Apple.
            foreach (var item in new[] { "Fish", "Gold", "Fuse", "Pants" })
                inventory.AddItem(World.Items[item]);
            Get<QuestInventoryItemService>().TryFindItem("Apple", out var apple);
            apple.Interact();
            Assert.Equal(4, inventory.Count);
            Assert.False(inventory.FindItem("Apple"));

            // Number keys pick a slot one below their digit: Alpha2 picks index 1, Gold. Only that
            // cell's border is enabled.
            Do("key Alpha2");
            Assert.Equal("Gold", inventory.ActiveItem.Name);
            Assert.True(Cell(1).Get<Image>("_borderImage").enabled);
            Assert.False(Cell(0).Get<Image>("_borderImage").enabled);
            Assert.Contains("[sound] ItemChooseSound", Output());

            // A negative wheel value for one frame moves the selection forward, from index 1 to
            // index 2 (Fuse). The axis is set back to 0 so that it does not keep scrolling.
            Do("axis Mouse ScrollWheel -0.1", "wait 1", "axis Mouse ScrollWheel 0");
            Assert.Equal("Fuse", inventory.ActiveItem.Name);

            inventory.RemoveItem("Fish");
            // Removing the first item shifts the rest left, and the fourth cell's name becomes
            // empty.
            Assert.Equal(new[] { "Gold", "Fuse", "Pants", "" }, Enumerable.Range(0, 4).Select(i => Text(Cell(i), "_itemName")));
        }

        [Fact]
        public void FishingGivesAFishOnceAndDropsItsSurprise()
        {
            StartGame();
            // Sixty-four frames to the left reach the fishing spot. The next steps leave it and
            // come back, to check that the prompt follows the player's range.
            Walk("Horizontal", -1, 64);
            Do("wait 2");
            Assert.Equal("Use", Text(World.Interaction, "interactionDescriptionLabel"));
            Walk("Horizontal", 1, 12);
            Assert.DoesNotContain("prompt:", Program.Look(World));
            Walk("Horizontal", -1, 12);
            // A successful catch adds Fish, prints FishSound, drops the compass icon and empties
            // the key label.
            Do("key E", "wait 5");
            Assert.True(Get<Inventory>().FindItem("Fish"));
            Assert.Contains("[sound] FishSound", Output());
            Assert.DoesNotContain("Fishing", CompassIcons());
            Assert.Equal("", Text(World.Interaction, "interactionKeyLabel"));

            // Output was cleared at the FishSound check, so the check after the second E covers
            // only the second try: no new fish and no sound.
            Walk("Horizontal", 1, 12);
            Walk("Horizontal", -1, 12);
            Do("key E", "wait 2");
            Assert.Equal(1, Get<Inventory>().Count);
            Assert.DoesNotContain("FishSound", Output());

            // An item place: choosing the right item while there offers its prompt, elsewhere not.
            Get<Inventory>().AddItem(World.Items["Apple"]);
            World.Player.transform.position = new Vector3(-8, 0, 13);
            Do("wait 2");
            Assert.DoesNotContain("prompt:", Program.Look(World));
            Do("key Alpha2", "wait 2");
            Assert.Contains("prompt: [E] Use", Program.Look(World));
            // After moving away, choosing Apple again gives no prompt, because the player is no
            // longer at the place.
            Walk("Horizontal", 1, 12);
            Do("key Alpha1", "key Alpha2", "wait 2");
            Assert.DoesNotContain("prompt:", Program.Look(World));
        }

        [Fact]
        public void NpcKeyStartsItsDialogLockingThePlayerAndAnAnswerCallsItsFunction()
        {
            StartGame();
            // Thirty-two frames left and 32 frames up bring the player into range of the farmer,
            // whose first answer starts Farmer_GetApple.
            Walk("Horizontal", -1, 32);
            Walk("Vertical", 1, 32);
            Assert.Contains("prompt: [E]", Program.Look(World));
            Do("key E");
            Assert.True(World.Dialog.IsDialogStarted);
            Assert.False(World.Player.MovementInput.IsEnable);
            Do("key Return");
            Assert.Contains("Can I help you?", Output());

            Do("answer 1");
            Assert.True(Get<QuestManager>().IsQuestCompleting(QuestType.Farmer_GetApple));
            var answers = (cherrydev.AnswerNode)Object.FindObjectsOfType<Game.Gameplay.DialogSystem.NPCDialogStarter>().Single()
                .Get<cherrydev.DialogNodeGraph>("dialogGraph").nodesList[1];
            Assert.DoesNotContain(answers.Answers, answer => answer.Text == "Can I help you?");

            // Moving the player out of range ends the dialog within one frame and gives back
            // control.
            World.Player.transform.position = new Vector3(-8, 0, 0);
            Do("wait 1");
            Assert.False(World.Dialog.IsDialogStarted);
            Assert.True(World.Player.MovementInput.IsEnable);
        }

        [Fact]
        public void FirstChainRunsFromTheOfferToTheReward()
        {
            // Both Play calls resume the script from where the previous one stopped, so their
            // order matters.
            Play("the apple");
            Assert.Equal(new[] { "Apple" }, CompassIcons());
            Play("the seller");

            var quests = Get<QuestManager>();
            Assert.True(quests.IsQuestCompleted(QuestType.Farmer_GetApple));
            Assert.True(quests.IsQuestCompleted(QuestType.Farmer_BringApple));
            Assert.True(quests.IsQuestCompleting(QuestType.StillAskSomething));
            Assert.True(Get<Inventory>().FindItem("Gunpowder"));
            Assert.False(Get<Inventory>().FindItem("Apple"));
            Assert.Empty(CompassIcons());
            // No Output() call came earlier in this test, so this searches everything printed
            // since the world loaded.
            Assert.Contains("[sound] QuestCompletedSound", Output());
            // The quest list text is only checked after ten more frames.
            Do("wait 10");
            Assert.Contains("quests: Ask who else needs help", Program.Look(World));
        }

        [Fact]
        public void CannonBreaksTheDomeAndTheWizardsAnswerEndsTheGame()
        {
            Play("the flyover");
            // Pauses after the flyover and waits 20 frames, to show that the helicopter stays
            // exactly where it was while paused.
            Do("wait 20", "key Escape");
            var paused = World.Helicopter.transform.position;
            Do("wait 20");
            Assert.Equal(paused, World.Helicopter.transform.position);
            Do("key Escape");
            Play("the wizard");
            // By the wizard marker, no SphereCollider named Gold may remain in the scene.
            Assert.DoesNotContain(Object.FindObjectsOfType<SphereCollider>(), collider => collider.name == "Gold");
            var output = Output();
            Assert.Contains("[sound] CannonShotSound", output);
            Assert.Contains("[sound] DomeBreakingSound", output);
            Assert.Contains("[sound] HelicopterSound", output);
            Assert.True(World.BrokenDome.activeSelf);
            Assert.False(World.Dome.activeSelf);
            Assert.Equal(40f, World.Helicopter.transform.position.x);
            Assert.True(World.Dialog.IsDialogStarted);
            // Escape while the wizard's dialog is open must not open the pause menu.
            Do("key Escape");
            Assert.Equal(MenuType.None, World.MenuService.GetCurrentMenu);

            // The script's answers up to the end menu choose the good ending; the refusal is
            // covered by RuleTests.
            Play("the end menu");
            Assert.Equal(MenuType.GameEnd, World.MenuService.GetCurrentMenu);
            Assert.Contains("ChooseGoodEnd", Output());
            Do("click EndToMainMenu");
            Assert.Equal(MenuType.MainMenu, World.MenuService.GetCurrentMenu);
        }

        [Fact]
        public void VillagerShowsARandomPhraseFacingTheCameraForItsMinimumTime()
        {
            StartGame();
            // Sixteen frames right and 16 frames down bring the player near the villager.
            Walk("Horizontal", 1, 16);
            Walk("Vertical", -1, 16);
            Do("wait 2");
            Assert.True(World.PhraseBubble.gameObject.activeSelf);
            var phrase = World.PhraseBubble.GetComponentInChildren<TMPro.TMP_Text>().text;
            // The shown text must be one of the phrases in the PhrasesStorageSO of the bubble
            // parent's NPCWithRandomPhrases.
            Assert.Contains(phrase, World.PhraseBubble.transform.parent.GetComponent<Game.Gameplay.NPC.NPCWithRandomPhrases>()
                .Get<Game.Gameplay.NPC.PhrasesStorageSO>("phrasesStorage").Get<string[]>("phrases"));
            var toCamera = World.Camera.transform.position - World.PhraseBubble.transform.position;
            // A negative dot product means the bubble's forward axis points away from the camera.
            Assert.True(Vector3.Dot(World.PhraseBubble.transform.forward, toCamera) < 0);

            // The bubble is still shown right after the player leaves, and is gone 60 frames
            // later.
            Walk("Vertical", 1, 12);
            Assert.True(World.PhraseBubble.gameObject.activeSelf);
            Do("wait 60");
            Assert.False(World.PhraseBubble.gameObject.activeSelf);
        }

        [Fact]
        public void FarmerDigsOnHisTimerAndIdlesAgain()
        {
            StartGame();
            Assert.Equal("Farmer_Idle", World.FarmerAnimancer.CurrentState.Clip.name);
            // The farmer switches from idle to digging within 40 frames and back to idle within 31
            // more. Meanwhile the smoke keeps playing and the helicopter stays inactive.
            Do("wait 40");
            Assert.Equal("Farmer_Digging", World.FarmerAnimancer.CurrentState.Clip.name);
            Do("wait 31");
            Assert.Equal("Farmer_Idle", World.FarmerAnimancer.CurrentState.Clip.name);
            Assert.True(World.Smoke.isPlaying);
            Assert.False(World.Helicopter.gameObject.activeSelf);
        }

        [Fact]
        public void SlidersSetTheVolumeOfWhatPlaysAfter()
        {
            StartGame();
            Get<Inventory>().AddItem(World.Items["Fish"]);
            // Alpha1 chooses the fish so that a sound plays after the sliders are set; its line
            // ends in the new sound level of 0.5.
            Do("slider Sound 0.5", "slider Music 0.25", "key Alpha1");
            Assert.Contains("[sound] ItemChooseSound 0.5", Output());
            Assert.Equal(0.25f, AudioManager.Instance.Get<AudioSource>("_musicSource").volume);
        }

        [Fact]
        public void CallsWithNoCallerDoWhatTheyName()
        {
            StartGame();
            var storage = Get<ResourceStorage>();
            var changes = 0;
            // The handler is attached before Setup. Gold goes 3, then 5 after adding 2, then 1
            // after taking 4, and only two change events arrive, so Setup raises none.
            storage.ResourceChanged += (type, value) => changes++;
            storage.Setup(new[] { new ResourceData(ResourceType.Gold, 3) });
            storage.AddResource(ResourceType.Gold, 2);
            storage.ExtractResource(ResourceType.Gold, 4);
            Assert.Equal(1, storage.GetResource(ResourceType.Gold));
            Assert.Equal(2, changes);
            Assert.Equal(new[] { new ResourceData(ResourceType.Gold, 1) }, storage.GetAllResources());

            // The debug call completes PrepareToFire and starts CannonFire directly.
            Get<QuestModule>().DebugCannonQuest();
            Assert.True(Get<QuestManager>().IsQuestCompleted(QuestType.PrepareToFire));
            Assert.True(Get<QuestManager>().IsQuestCompleting(QuestType.CannonFire));

            var catalog = Get<QuestCatalog>();
            Assert.Equal(QuestType.TalkToWizard, catalog.FindQuest("TalkToWizard").QuestType);
            Assert.Equal(2, catalog.FindQuests(quest => quest is BringItemQuestConfig && quest.Id.StartsWith("B")).Length);

            var inventory = Get<Inventory>();
            inventory.AddItem(World.Items["Fish"]);
            inventory.AddItem(World.Items["Gold"]);
            inventory.ActivateItem(1);
            // A new item with the same name and a null second argument counts as equal to the
            // active Gold.
            Assert.True(inventory.IsEqualActiveItem(new InventoryItem("Gold", null)));
            Assert.True(inventory.TryGetItem(0, out var fish) && fish.Name == "Fish");
            // With two items, index 2 is out of range and gives false.
            Assert.False(inventory.TryGetItem(2, out _));
            inventory.RemoveAllItems();
            Assert.Equal(0, inventory.Count);

            // Seller_BringPants maps to the object named Seller. Activating it makes its item
            // interaction usable, and CannonFire, which has no place, throws ArgumentException.
            var provider = Object.FindObjectsOfType<WorldPlaceQuestProvider>().Single();
            var sellerPlace = provider.GetQuestComponent(QuestType.Seller_BringPants);
            Assert.Equal("Seller", sellerPlace.name);
            sellerPlace.Activate();
            Assert.True(sellerPlace.Get<BaseInteractComponent>("_worldPlaceItemInteract").CanInteract);
            Assert.Throws<System.ArgumentException>(() => provider.GetQuestComponent(QuestType.CannonFire));

            var timer = new Game.Gameplay.Player.Timer();
            var finished = 0;
            timer.Finished += () => finished++;
            // Two updates of 0.6 reach 1.2, past the 1 second, and Finished fires once.
            timer.Play(1f);
            timer.Update(0.6f);
            timer.Update(0.6f);
            Assert.Equal(1, finished);
            Assert.True(timer.IsDone);

            var cupola = Get<CannonQuestCupolaController>();
            // ShowBreaking followed by HideBreaking must leave the whole dome showing and the
            // broken one hidden.
            cupola.ShowBreaking();
            cupola.HideBreaking();
            Assert.True(World.Dome.activeSelf);
            Assert.False(World.BrokenDome.activeSelf);
        }

        /// <summary>
        /// Name of the clip the player's AnimancerComponent is playing now.
        /// </summary>
        private string Clip() => World.Player.GetComponent<Animancer.AnimancerComponent>().CurrentState.Clip.name;

        /// <summary>
        /// Reads the inventory view's list of cells through its _cells field.
        /// </summary>
        private InventoryItemCell Cell(int index) =>
            World.InventoryView.Get<System.Collections.Generic.List<InventoryItemCell>>("_cells")[index];
    }
}
