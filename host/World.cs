/*
 * Builds the whole game scene in code. Load resets the engine, Build makes the assets and objects
 * and sets their fields, and Engine.Load follows. Build's order matters. CreateAssets fills the
 * item configs and the audio storage that later steps use. CreateQuests makes the _quest object
 * that later steps read. Every Quest call adds to _quests, which CreateFireToCupola turns into the
 * quest catalog that CreateContext reads back. Public fields keep the objects that Program's
 * commands and Look use, with Buttons and Sliders keyed by name.
 */
using System.Collections.Generic;
using Animancer;
using cherrydev;
using Cinemachine;
using DG.Tweening;
using Game.Audio;
using Game.Core;
using Game.Core.Installers;
using Game.Gameplay.Characters;
using Game.Gameplay.Characters.Farmer;
using Game.Gameplay.DialogSystem;
using Game.Gameplay.Interaction;
using Game.Gameplay.NPC;
using Game.Gameplay.Player;
using Game.Gameplay.ResourcesStorage;
using Game.Gameplay.WorldPlaces;
using Game.GameEngine;
using Game.Meta.Inventory;
using Game.Meta.Quests;
using Game.Meta.Quests.Content.FireToCupola;
using Game.Meta.Quests.Core;
using Game.Meta.Quests.UI;
using Game.Tutorial;
using Game.UI;
using Game.UI.CompassBar;
using Modules.BaseUI;
using Modules.Elementary;
using Modules.Elementary.Time;
using Modules.GameManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using static Host.Unity;

namespace Host
{
    /// <summary>
    /// The world that the game's scene would hold, with the assets it uses, set as Unity's loading
    /// would set them. The camera looks along +z; x is to the right. See README for the layout.
    /// </summary>
    public sealed class World
    {
        /// <summary>
        /// Interactable puts objects on this layer, and the camera's ItemInteractController mask
        /// holds only this bit, 1 &lt;&lt; 6 = 64.
        /// </summary>
        public const int InteractableLayer = 6;

        public Player Player;
        public Camera Camera;
        public MenuService MenuService;
        public ComicController Comic;
        public DialogBehaviour Dialog;
        public InteractionView Interaction;
        public InventoryView InventoryView;
        public QuestListView QuestList;
        public Compass Compass;
        public TutorialView Tutorial;
        public PhraseBubbleView PhraseBubble;
        public AnimancerComponent FarmerAnimancer;
        public SoloAnimation Windmill;
        public ParticleSystem Smoke;
        public Helicopter Helicopter;
        public GameObject Dome;
        public GameObject BrokenDome;
        /// <summary>
        /// Filled by UIButton under each button's object name; the click command looks names up
        /// here.
        /// </summary>
        public readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();
        /// <summary>
        /// Filled in CreateUI with the Music and Sound sliders of the pause menu.
        /// </summary>
        public readonly Dictionary<string, Slider> Sliders = new Dictionary<string, Slider>();
        /// <summary>
        /// Maps each of the eight item names to its config. Chain, Bring, Pickup and
        /// CreateFireToCupola index it by name, so a misspelled name throws KeyNotFoundException.
        /// </summary>
        public readonly Dictionary<string, InventoryItemConfig> Items = new Dictionary<string, InventoryItemConfig>();
        /// <summary>
        /// Each chain made by Chain is added here in village order: Farmer, Seller, then
        /// Blacksmith.
        /// </summary>
        public readonly List<ChainQuestConfig> Chains = new List<ChainQuestConfig>();
        public SceneContext Context;

        private AudioStorageSO _audio;
        private BaseInteractionConfig _useConfig;
        private ItemInteractionConfig _pickupConfig;
        /// <summary>
        /// Every config passed through Quest lands here. CreateFireToCupola copies the list into
        /// the catalog with ToArray, so a quest made after that copy is not in the catalog.
        /// </summary>
        private readonly List<QuestConfig> _quests = new List<QuestConfig>();
        /// <summary>
        /// Maps each chain to its offer answer, and is handed whole to QuestChainDialogController
        /// once all three chains exist.
        /// </summary>
        private readonly Dictionary<ChainQuestConfig, AnswerDialogComponent> _offers =
            new Dictionary<ChainQuestConfig, AnswerDialogComponent>();
        /// <summary>
        /// Collects the WorldPlaceQuestComponent that each Bring adds, and is passed to
        /// WorldPlaceQuestProvider.
        /// </summary>
        private readonly List<WorldPlaceQuestComponent> _placeQuests = new List<WorldPlaceQuestComponent>();
        /// <summary>
        /// Parent of every Panel, set at the start of CreateUI, so Panel cannot run before that.
        /// </summary>
        private Transform _ui;
        /// <summary>
        /// The Quests object from CreateQuests. CreateVillage, CreateFireToCupola and CreateContext
        /// take components from it, so CreateQuests runs first.
        /// </summary>
        private Transform _quest;

        /// <summary>Builds the world in an empty scene and loads it (Awake and OnEnable).</summary>
        public static World Load()
        {
            // Reset comes before Build and Engine.Load comes after it, so loading sees every
            // object already made and every field already set.
            Engine.Reset();
            var world = new World();
            world.Build();
            Engine.Load();
            return world;
        }

        private void Build()
        {
            CreateAssets();
            // One object carries the game-level components. The Set calls below link them to each
            // other as serialized references would.
            var game = Make("Game", Vector3.zero, null, typeof(GameManager), typeof(GameListenerInstaller),
                typeof(GameBootstrapper), typeof(GameEndController), typeof(MonoHelper), typeof(WorldPlaceService),
                typeof(WorldPlaceInstaller));
            game.GetComponent<GameListenerInstaller>().Set("_gameManager", game.GetComponent<GameManager>());
            game.GetComponent<GameBootstrapper>().Set("_gameListenerInstaller", game.GetComponent<GameListenerInstaller>())
                .Set("_gameManager", game.GetComponent<GameManager>());
            game.GetComponent<WorldPlaceInstaller>().Set("_worldPlaceService", game.GetComponent<WorldPlaceService>());

            CreateAudio();
            CreatePlayer();
            CreateUI(game.GetComponent<GameManager>());
            CreateQuests();
            CreateVillage();
            CreateFireToCupola();
            CreateContext();
        }

        private void CreateAssets()
        {
            _audio = Asset<AudioStorageSO>("AudioStorage");
            // Each public field of AudioStorageSO gets a new AudioClip named after the field. A
            // field of another type would make SetValue throw ArgumentException.
            foreach (var field in typeof(AudioStorageSO).GetFields())
                field.SetValue(_audio, Named<AudioClip>(field.Name));
            _useConfig = Asset<BaseInteractionConfig>("Use");
            _useConfig.Description = "Use";
            _pickupConfig = Asset<ItemInteractionConfig>("Take");
            _pickupConfig.Description = "Take";
            // The eight items are the quest items, the three cannon parts given as chain rewards,
            // and the fish. Each config's item and sprite carry the item's name.
            foreach (var item in new[] { "Apple", "Pants", "Bear skin", "Gold", "Gunpowder", "Cannonball", "Fuse", "Fish" })
            {
                var config = Asset<InventoryItemConfig>(item);
                config.Item = new InventoryItem(item, Named<Sprite>(item));
                Items[item] = config;
            }
        }

        private void CreateAudio()
        {
            var audio = Make("Audio", Vector3.zero);
            var music = audio.AddComponent<AudioSource>();
            music.clip = Named<AudioClip>("Music");
            // Music and sound use two separate AudioSources on one object. Only the music source
            // is given a clip here.
            audio.AddComponent<AudioManager>().Set("_musicSource", music).Set("_soundSource", audio.AddComponent<AudioSource>());
        }

        private void CreatePlayer()
        {
            var go = Make("Player", Vector3.zero, null, typeof(CharacterController), typeof(TriggerComponent),
                typeof(Player), typeof(PlayerMovementInput), typeof(PlayerInteractComponent), typeof(PlayerCameraController),
                typeof(PlayerMovement), typeof(AnimancerComponent), typeof(PlayerAnimatorController), typeof(PlayerModule),
                typeof(PlayerController), typeof(ResourceStorage));
            go.tag = "Player";
            Player = go.GetComponent<Player>();
            Player.InteractComponent = go.GetComponent<PlayerInteractComponent>();
            Player.Movement = go.GetComponent<PlayerMovement>();
            Player.MovementInput = go.GetComponent<PlayerMovementInput>();
            Player.CameraController = go.GetComponent<PlayerCameraController>();
            // _triggerComponent is written through Set because it is set by name, while the fields
            // above are assigned directly.
            Player.Set("_triggerComponent", go.GetComponent<TriggerComponent>());
            // A jump of a metre.
            go.GetComponent<PlayerMovement>().Set("_player", Player).Set("jumpSpeed", 1f);
            go.GetComponent<PlayerController>().Set("_player", Player);
            var animancer = go.GetComponent<AnimancerComponent>();
            foreach (var clip in new[] { "MainHero_Run", "MainHero_Idle", "MainHero_Jump2", "MainHero_Fly", "MainHero_Fire" })
                animancer.Animations.Add(new AnimationClip { name = clip, length = clip == "MainHero_Jump2" ? 0.6f : 1f });
            go.GetComponent<PlayerAnimatorController>().Set("_player", Player).Set("_animancer", animancer);

            // The camera starts at (0, 1.5, -4), which equals the follow offset. With the player
            // at the origin, the camera already sits at its follow position.
            var camera = Make("Main Camera", new Vector3(0, 1.5f, -4), null, typeof(Camera), typeof(CameraFollowTarget),
                typeof(ItemInteractController));
            Camera = camera.GetComponent<Camera>();
            camera.GetComponent<CameraFollowTarget>().Set("target", go.transform).Set("offset", new Vector3(0, 1.5f, -4));
            // The ray mask holds only InteractableLayer, and the interaction distance is 8 units.
            // Interactable puts its objects on that layer.
            camera.GetComponent<ItemInteractController>().Set("_layerMask", (LayerMask)(1 << InteractableLayer))
                .Set("_interactionMaxDistance", 8f);
            var freeLook = Make("FreeLook", Vector3.zero, null, typeof(CinemachineFreeLook));
            // The player's camera controller gets both the plain camera and the Cinemachine
            // free-look.
            Player.CameraController.Set("defaultCamera", Camera)
                .Set("cinemachineCamera", freeLook.GetComponent<CinemachineFreeLook>());
            Make("PlayerService", Vector3.zero, null, typeof(PlayerService)).GetComponent<PlayerService>().Set("_player", Player);
        }

        private void CreateUI(GameManager gameManager)
        {
            // One UI object holds the menu, comic, dialog and HUD services. Every panel below is
            // created as its child.
            _ui = Make("UI", Vector3.zero, null, typeof(MenuService), typeof(MenuController), typeof(ComicController),
                typeof(DialogBehaviour), typeof(HudService)).transform;
            MenuService = _ui.GetComponent<MenuService>();
            Dialog = _ui.GetComponent<DialogBehaviour>();

            var mainMenu = Panel("MainMenu", typeof(MainMenuPresenter));
            mainMenu.GetComponent<MainMenuPresenter>().Set("_startButton", UIButton("Start", mainMenu));
            var pauseMenu = Panel("PauseMenu", typeof(MusicSettingPresenter), typeof(SoundSettingPresenter));
            // The assignment inside the argument registers each slider in Sliders under its name
            // while passing it to its presenter.
            pauseMenu.GetComponent<MusicSettingPresenter>().Set("_slider", Sliders["Music"] = UISlider("Music", pauseMenu));
            pauseMenu.GetComponent<SoundSettingPresenter>().Set("_slider", Sliders["Sound"] = UISlider("Sound", pauseMenu));
            var endMenu = Panel("GameEndMenu");
            // The game-end menu has no presenter, only the button that returns to the main menu.
            MenuService.Set("_mainMenu", mainMenu).Set("_pauseMenu", pauseMenu).Set("_gameEndMenu", endMenu);
            _ui.GetComponent<MenuController>().Set("_gameManager", gameManager)
                .Set("_pauseMainMenuButton", UIButton("PauseToMainMenu", pauseMenu))
                .Set("_gameEndMainMenuButton", UIButton("EndToMainMenu", endMenu));

            var comic = Panel("Comic", typeof(Image));
            // Each comic holds one page. The page sprite's name is what Look prints.
            Comic = _ui.GetComponent<ComicController>().Set("_view", comic).Set("_page", comic.GetComponent<Image>())
                .Set("_startComic", new List<Sprite> { Named<Sprite>("start comic, page 1") })
                .Set("_goodEndComic", new List<Sprite> { Named<Sprite>("good ending comic, page 1") })
                .Set("_badEndComic", new List<Sprite> { Named<Sprite>("bad ending comic, page 1") });

            // One TweenStat is shared by the interaction panel, the quest view and the quest list.
            // It targets 1 over 0.2 with OutQuad easing.
            var fade = new TweenStat { TargetValue = 1f, Duration = 0.2f, Easing = Ease.OutQuad };
            var interaction = Panel("Interaction", typeof(CanvasGroup), typeof(InteractionView));
            Interaction = interaction.GetComponent<InteractionView>().Set("_content", interaction.GetComponent<CanvasGroup>())
                .Set("interactionKeyLabel", Label("Key", interaction)).Set("interactionDescriptionLabel", Label("Description", interaction))
                .Set("_showTweenStat", fade);

            var compass = Panel("Compass", typeof(Compass));
            var bar = Make("Bar", Vector3.zero, compass.transform, typeof(RectTransform)).GetComponent<RectTransform>();
            // The compass keeps separate prefabs for quest markers and surprise markers. Icons are
            // made under _bar, whose active children Look prints.
            Compass = compass.GetComponent<Compass>().Set("_hudType", HudType.Compass).Set("_bar", bar)
                .Set("_markerIconPrefab", Icon("QuestMarker")).Set("_surpriseMarkerIconPrefab", Icon("SurpriseMarker"));

            var inventory = Panel("Inventory", typeof(InventoryView));
            var cells = new List<InventoryItemCell>();
            // Four cells match the tutorial's "1-4" keys and the slots that Look numbers 1 to 4.
            for (var i = 0; i < 4; i++)
            {
                var cell = Make($"Cell{i + 1}", Vector3.zero, inventory.transform, typeof(InventoryItemCell));
                var content = Make("Content", Vector3.zero, cell.transform, typeof(RectTransform));
                // The border image sits on the cell and the border-text image on its Content
                // child. Look reads _borderImage.enabled to mark the selected cell.
                cells.Add(cell.GetComponent<InventoryItemCell>().Set("_itemName", Label("Name", cell))
                    .Set("_itemImage", Make("Image", Vector3.zero, content.transform, typeof(Image)).GetComponent<Image>())
                    .Set("_borderImage", cell.AddComponent<Image>()).Set("_borderTextImage", content.AddComponent<Image>())
                    .Set("_content", content.GetComponent<RectTransform>())
                    .Set("_tweenStat", new TweenStat { TargetValue = 20f, Duration = 0.2f, Easing = Ease.OutBack }));
            }
            InventoryView = inventory.GetComponent<InventoryView>().Set("_hudType", HudType.Inventory).Set("_cells", cells);

            var quests = Panel("Quests", typeof(QuestListView));
            // The quest view is made without a parent and registered through Engine.Prefab, then
            // set as the list's _questViewPrefab.
            var questView = Make("QuestView", Vector3.zero, null, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(QuestView));
            questView.GetComponent<QuestView>().Set("_rect", questView.GetComponent<RectTransform>())
                .Set("_descriptionText", questView.GetComponent<TextMeshProUGUI>()).Set("_tweenStat", fade)
                .Set("_hideEase", Ease.InBack);
            Engine.Prefab(questView);
            QuestList = quests.GetComponent<QuestListView>().Set("_hudType", HudType.Quests)
                .Set("_parent", Make("List", Vector3.zero, quests.transform).transform)
                .Set("_questViewPrefab", questView.GetComponent<QuestView>())
                .Set("_title", Make("Title", Vector3.zero, quests.transform, typeof(RectTransform)).GetComponent<RectTransform>())
                .Set("_tweenStat", fade);

            var tutorial = Panel("Tutorial", typeof(TutorialView));
            // This text is what Look prints on the tutorial line while the panel is active.
            Label("Text", tutorial).text = "WASD: walk · Space: jump · E: use · 1-4, wheel: choose an item · Esc: pause";
            Tutorial = tutorial.GetComponent<TutorialView>().Set("_hudType", HudType.Tutorial);

            // Only these four HUDs are listed in HudService. Each carries the HudType set on it
            // above.
            _ui.GetComponent<HudService>().Set("_huds", new List<HudView> { Compass, InventoryView, QuestList, Tutorial });
        }

        private GameObject Panel(string name, params System.Type[] components)
        {
            var panel = Make(name, Vector3.zero, _ui, components);
            // Every panel starts inactive, so Look prints a panel only after game code activates
            // it.
            panel.SetActive(false);
            return panel;
        }

        /// <summary>
        /// Each button is recorded in Buttons as it is returned. A second button with the same name
        /// replaces the first in the dictionary.
        /// </summary>
        private Button UIButton(string name, GameObject parent) =>
            Buttons[name] = Make(name, Vector3.zero, parent.transform, typeof(Button)).GetComponent<Button>();

        /// <summary>
        /// Sliders are not recorded here. CreateUI adds them to Sliders at the call site.
        /// </summary>
        private static Slider UISlider(string name, GameObject parent) =>
            Make(name, Vector3.zero, parent.transform, typeof(Slider)).GetComponent<Slider>();

        private static TextMeshProUGUI Label(string name, GameObject parent) =>
            Make(name, Vector3.zero, parent.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

        /// <summary>
        /// Icons are made without a parent, and Engine.Prefab's result is returned.
        /// </summary>
        private static RectTransform Icon(string name) =>
            Engine.Prefab(Make(name, Vector3.zero, null, typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>());

        private void CreateQuests()
        {
            _quest = Make("Quests", Vector3.zero, null, typeof(QuestModule), typeof(QuestAudioObserver),
                typeof(QuestChainDialogController), typeof(QuestInventoryItemService)).transform;
            // These two quests belong to no chain; both are added to _quests through Quest.
            var ask = Asset<StartQuestConfig>("AskSomething");
            Quest(ask, QuestType.AskSomething, "Ask the villagers if they need help");
            Quest(Asset<StillAskQuestConfig>("StillAskSomething"), QuestType.StillAskSomething, "Ask who else needs help");
        }

        private T Quest<T>(T config, QuestType type, string description) where T : QuestConfig
        {
            // The Id is the QuestType's name, so two configs of the same type would share an Id.
            config.Id = type.ToString();
            config.QuestType = type;
            // _description is set by name, so the write goes through Set.
            config.Set("_description", description);
            _quests.Add(config);
            return config;
        }

        /// <summary>
        /// A villager's dialog: a greeting, then the answers on offer, always with a farewell.
        /// </summary>
        private (DialogNodeGraph graph, AnswerNode answers) Graph(string speaker, string greeting, GameObject owner)
        {
            // The graph and its AnswerNode are assets named after the speaker. The greeting
            // sentence leads to the answers node, and both go into nodesList with the greeting
            // first.
            var graph = Asset<DialogNodeGraph>(speaker);
            var answers = Asset<AnswerNode>(speaker + " answers");
            graph.nodesList.Add(Sentence(speaker, greeting, answers));
            graph.nodesList.Add(answers);
            // Every villager graph gets this goodbye answer on its AnswerNode. It is the only
            // answer here that sets _addOnStart to true.
            owner.AddComponent<AnswerDialogComponent>().Set("_text", "Goodbye.").Set("_answerNode", answers)
                .Set("_sentenceNode", Sentence(speaker, "Farewell!")).Set("_addOnStart", true);
            return (graph, answers);
        }

        /// <summary>
        /// The asset is named by its text. The function name defaults to empty. Chain passes the
        /// key function or the bring quest's name, and the wizard passes GoodEnd or BadEnd.
        /// </summary>
        private static SentenceNode Sentence(string speaker, string text, Node next = null, string function = "")
        {
            var node = Asset<SentenceNode>(text);
            node.CharacterName = speaker;
            node.Sentence = text;
            node.ChildNode = next;
            node.ExternalFunctionName = function;
            return node;
        }

        /// <summary>
        /// A quest chain offered by an NPC's answer: get an item, then bring it back and hand it
        /// over in the dialog, for a reward that the cannon needs.
        /// </summary>
        private ChainQuestConfig Chain(string speaker, AnswerNode answers, GameObject owner, string keyFunction,
            QuestType get, QuestType bring, WorldPlaceType place, string item, string reward, string offer)
        {
            // For the farmer the chain starts at Farmer_GetApple, completes at Farmer_BringApple,
            // and its reward is Gunpowder.
            var chain = Asset<ChainQuestConfig>(speaker + " chain");
            chain.KeyFunction = keyFunction;
            chain.StartQuests.Add(get);
            chain.StartQuestType = get;
            chain.CompletingQuestType = bring;
            chain.RewardItem = Items[reward];
            Chains.Add(chain);
            // The get quest's RewardItemConfig is the fetched item itself, and its NextQuestType
            // leads on to the bring quest.
            var getConfig = Quest(Asset<GetItemQuestConfig>(get.ToString()), get, $"Get the {item.ToLower()} for the {speaker.ToLower()}");
            getConfig.RewardItemConfig = Items[item];
            getConfig.NextQuestType = bring;
            var bringConfig = Quest(Asset<BringItemQuestConfig>(bring.ToString()), bring, $"Bring the {item.ToLower()} to the {speaker.ToLower()}");
            bringConfig.WorldPlaceType = place;
            bringConfig.ItemConfig = Items[item];

            // The offer sentence carries keyFunction as its external function name, the same
            // string stored in chain.KeyFunction.
            var offerAnswer = owner.AddComponent<AnswerDialogComponent>().Set("_text", "Can I help you?")
                .Set("_answerNode", answers).Set("_sentenceNode", Sentence(speaker, offer, null, keyFunction));
            _offers[chain] = offerAnswer;
            owner.AddComponent<DialogStartQuestObserver>().Set("_answerDialogComponent", offerAnswer).Set("_chainQuestConfig", chain);
            // After Graph, the same AnswerNode now has three answers: the goodbye, the offer, and
            // this hand-over.
            var handOver = owner.AddComponent<AnswerDialogComponent>().Set("_text", $"Here you are: the {item.ToLower()}.")
                .Set("_answerNode", answers)
                .Set("_sentenceNode", Sentence(speaker, $"Thank you! Take this {reward.ToLower()}.", null, bring.ToString()));
            owner.AddComponent<AnswerDialogQuest>().Set("_answerDialogComponent", handOver).Set("_questType", bring)
                .Set("_actionKey", bring.ToString());
            // Each chain owner gets one ChainQuestStarter and one CompletingChainQuestController
            // for its chain.
            owner.AddComponent<ChainQuestStarter>().Set("_chainQuestConfig", chain);
            owner.AddComponent<CompletingChainQuestController>().Set("_config", chain);
            return chain;
        }

        /// <summary>A world place with its trigger, where the player's visit starts.</summary>
        private GameObject Place(string name, WorldPlaceType type, Vector3 position, float radius = 1.5f)
        {
            // The trigger radius defaults to 1.5, and the place's visit point is its own
            // transform.
            var go = Make(name, position, null, typeof(WorldPlaceObject), typeof(WorldPlaceTrigger));
            go.Trigger(radius);
            go.GetComponent<WorldPlaceObject>().Set("_type", type).Set("_visitPoint", go.transform);
            go.GetComponent<WorldPlaceTrigger>().Set("_worldPlace", go.GetComponent<WorldPlaceObject>());
            return go;
        }

        /// <summary>
        /// Every interact uses the shared Use config. The bear passes canInteract false; all other
        /// places keep the default true.
        /// </summary>
        private T Interact<T>(GameObject place, bool canInteract = true) where T : BaseInteractComponent =>
            place.AddComponent<T>().Set("WorldPlaceObject", place.GetComponent<WorldPlaceObject>())
                .Set("_baseInteractionConfig", _useConfig).Set("_canInteract", canInteract);

        /// <summary>
        /// Where the item is brought: the place takes only that item in hand. A place that also
        /// offers its chain is shown only while the item is held during its quest.
        /// </summary>
        private void Bring(GameObject place, DialogNodeGraph graph, QuestType bring, string item, bool shared = true)
        {
            // With shared false, no WorldPlaceBringItemComponent is added. The farmer's barn
            // passes false, while the seller and the blacksmith use the default.
            var dialog = Interact<WorldPlaceItemDialogComponent>(place).Set("_config", Items[item]).Set("_dialogNodeGraph", graph);
            if (shared)
                place.AddComponent<WorldPlaceBringItemComponent>().Set("_questType", bring).Set("_itemConfig", Items[item])
                    .Set("_baseInteractComponent", dialog);
            _placeQuests.Add(place.AddComponent<WorldPlaceQuestComponent>().Set("QuestType", bring)
                .Set("_worldPlaceItemInteract", dialog));
        }

        /// <summary>Something the camera's ray finds: a one-metre ball at head height.</summary>
        private static GameObject Interactable(string name, Vector3 position, params System.Type[] components)
        {
            var go = Make(name, position, null, components);
            go.layer = InteractableLayer;
            // The sphere's centre is 1.5 up, the camera's height, so a level ray from the camera
            // passes through its middle.
            var collider = go.AddComponent<SphereCollider>();
            collider.center = new Vector3(0, 1.5f, 0);
            collider.radius = 1f;
            return go;
        }

        private GameObject Pickup(string item, Vector3 position)
        {
            var go = Interactable(item, position, typeof(InventoryItemInteraction));
            // A pickup gives its named item and is offered with the Take config.
            go.GetComponent<InventoryItemInteraction>().Set("_itemConfig", Items[item]).Set("_interactionConfig", _pickupConfig);
            return go;
        }

        private SurpriseMarkerComponent Surprise(GameObject go)
        {
            var marker = go.AddComponent<SurpriseMarkerComponent>();
            // Get returns the MarkerData held in _markerData, and its Point is set to the object's
            // own transform.
            marker.Get<MarkerData>("_markerData").Point = go.transform;
            return marker;
        }

        private void CreateVillage()
        {
            // The farmer's chain: offered by an NPC that starts its dialog by key within its trigger.
            var farmer = Make("Farmer", new Vector3(-8, 0, 8), null, typeof(NPCDialogStarter));
            // The farmer is at (-8, 0, 8). His barn is 5 units further along z and the apple is at
            // z 24, so the fetch leads away from him and back.
            farmer.Trigger(1.5f);
            var (farmerGraph, farmerAnswers) = Graph("Farmer", "Good day, traveller.", farmer);
            // E matches "E: use" in the tutorial text.
            farmer.GetComponent<NPCDialogStarter>().Set("dialogGraph", farmerGraph).Set("interactionKey", KeyCode.E);
            Chain("Farmer", farmerAnswers, farmer, "FarmerQuest", QuestType.Farmer_GetApple, QuestType.Farmer_BringApple,
                WorldPlaceType.Farmer, "Apple", "Gunpowder", "Bring me an apple from the orchard, and the gunpowder is yours.");
            // The barn is a separate place where the apple is brought, so Bring is called with
            // shared false.
            Bring(Place("Farmer's barn", WorldPlaceType.Farmer, new Vector3(-8, 0, 13)), farmerGraph, QuestType.Farmer_BringApple, "Apple", false);
            Pickup("Apple", new Vector3(-8, 0, 24));
            // GetComponent finds the AnswerDialogQuest that Chain just added on the farmer, so
            // this call must follow Chain.
            farmer.AddComponent<AnswerQuestObserver>().Set("_answerDialogQuest", farmer.GetComponent<AnswerDialogQuest>())
                .Set("_itemConfig", Items["Apple"]);

            // The seller's chain: offered by a place whose use opens the dialog.
            var seller = Place("Seller", WorldPlaceType.Seller, new Vector3(8, 0, 8));
            var (sellerGraph, sellerAnswers) = Graph("Seller", "Welcome to my shop.", seller);
            // The seller's place both opens the dialog and takes the pants, so Bring uses the
            // default shared true.
            Interact<DialogComponent>(seller).Set("_questDialog", sellerGraph);
            Chain("Seller", sellerAnswers, seller, "SellerQuest", QuestType.Seller_GetPants, QuestType.Seller_BringPants,
                WorldPlaceType.Seller, "Pants", "Cannonball", "My pants are drying by the river; bring them and the cannonball is yours.");
            Bring(seller, sellerGraph, QuestType.Seller_BringPants, "Pants");
            Pickup("Pants", new Vector3(8, 0, 24));

            // The blacksmith's chain: the bear's skin comes from a place, and the gold quest that
            // starts beside it is closed with the chain.
            var smith = Place("Blacksmith", WorldPlaceType.Blacksmith, new Vector3(0, 0, 16));
            var (smithGraph, smithAnswers) = Graph("Blacksmith", "What do you want?", smith);
            Interact<DialogComponent>(smith).Set("_questDialog", smithGraph);
            var smithChain = Chain("Blacksmith", smithAnswers, smith, DialogEvents.StartBlackSmithQuest, QuestType.Blacksmith_GetBear,
                QuestType.Blacksmith_BringBear, WorldPlaceType.Blacksmith, "Bear skin", "Fuse",
                "Bring me the skin of the bear in the forest, and the fuse is yours. Gold would do as well.");
            // The gold quest also starts with the chain and is listed in LinkedQuestsToComplete.
            smithChain.StartQuests.Add(QuestType.Blacksmith_GetGold);
            smithChain.LinkedQuestsToComplete.Add(QuestType.Blacksmith_GetGold);
            // Unlike the chain's own quests, the gold get and bring quests are built here by hand
            // through Quest.
            var gold = Quest(Asset<GetItemQuestConfig>("Blacksmith_GetGold"), QuestType.Blacksmith_GetGold, "Or find gold for the blacksmith");
            gold.RewardItemConfig = Items["Gold"];
            gold.NextQuestType = QuestType.Blackmith_BringGold;
            var bringGold = Quest(Asset<BringItemQuestConfig>("Blackmith_BringGold"), QuestType.Blackmith_BringGold, "Bring the gold to the blacksmith");
            bringGold.WorldPlaceType = WorldPlaceType.Blacksmith;
            bringGold.ItemConfig = Items["Gold"];
            // Only the bear skin is given a Bring at the blacksmith's place.
            Bring(smith, smithGraph, QuestType.Blacksmith_BringBear, "Bear skin");
            Pickup("Gold", new Vector3(16, 0, 24));
            var bear = Place("Bear", WorldPlaceType.Bear, new Vector3(-16, 0, 24));
            HuntPlace(bear);

            // This runs after all three chains, so _offers holds each chain's offer answer.
            _quest.GetComponent<QuestChainDialogController>().Set("_dialogComponents", _offers);
            // At this point _placeQuests holds the components for the barn, the seller and the
            // blacksmith.
            Make("WorldPlaceQuests", Vector3.zero, null, typeof(WorldPlaceQuestProvider)).GetComponent<WorldPlaceQuestProvider>()
                .Set("_components", _placeQuests);

            // Fishing by the river, and the poster on the wall: each a surprise on the compass.
            var fishing = Place("Fishing", WorldPlaceType.Fishing, new Vector3(-16, 0, 0));
            // Fishing gives a fish through its own interact component and keeps a surprise marker,
            // which is passed to FishingInteraction.
            fishing.AddComponent<FishingInteraction>().Set("_config", Items["Fish"]).Set("_markerComponent", Surprise(fishing))
                .Set("_worldPlaceInteractComponent", Interact<WorldPlaceInteractComponent>(fishing));
            var poster = Interactable("Poster", new Vector3(16, 0, 0), typeof(BaseItemInteraction), typeof(PosterAudio));
            poster.GetComponent<BaseItemInteraction>().Set("_interactionConfig", Asset<ItemInteractionConfig>("Read"))
                .Set("_canInteract", true);
            // The description is written through Get onto the same config asset that was just set.
            poster.GetComponent<BaseItemInteraction>().Get<ItemInteractionConfig>("_interactionConfig").Description = "Read the poster";
            poster.GetComponent<PosterAudio>().Set("_baseItemInteraction", poster.GetComponent<BaseItemInteraction>())
                .Set("_markerComponent", Surprise(poster));

            // The working farmer, the windmill, the chimney smoke and a chatty villager.
            var worker = Make("Farmer at work", new Vector3(-14, 0, 10), null, typeof(AnimancerComponent), typeof(MonoTimer),
                typeof(FarmerController));
            FarmerAnimancer = worker.GetComponent<AnimancerComponent>();
            // The worker's timer lasts 2. The digging clip is 1.5 long, and the idle clip gets no
            // length.
            worker.GetComponent<MonoTimer>().Set("_duration", 2f);
            worker.GetComponent<FarmerController>().Set("_component", FarmerAnimancer)
                .Set("_idle", new AnimationClip { name = "Farmer_Idle" })
                .Set("_digging", new AnimationClip { name = "Farmer_Digging", length = 1.5f })
                .Set("_timer", worker.GetComponent<MonoTimer>());
            var windmill = Make("Windmill", new Vector3(14, 0, 12), null, typeof(SoloAnimation), typeof(SoloAnimationController));
            Windmill = windmill.GetComponent<SoloAnimation>();
            windmill.GetComponent<SoloAnimationController>().Set("_soloAnimation", Windmill);
            var smoke = Make("Chimney smoke", new Vector3(12, 4, 4), null, typeof(PermanentParticle));
            // Look reports Smoke.isPlaying as on or off.
            Smoke = smoke.GetComponent<ParticleSystem>();

            var villager = Make("Villager", new Vector3(4, 0, -6), null, typeof(NPCWithRandomPhrases));
            villager.Trigger(2f);
            var bubble = Make("Bubble", new Vector3(0, 2.5f, 0), villager.transform, typeof(PhraseBubbleView));
            // The bubble starts inactive, so Look prints what the villager says only once the
            // bubble is active.
            bubble.SetActive(false);
            var phrases = Asset<PhrasesStorageSO>("Phrases").Set("phrases",
                new[] { "Lovely weather today.", "Have you seen the dome?", "The wizard keeps us all in here." });
            PhraseBubble = bubble.GetComponent<PhraseBubbleView>().Set("label", Label("Label", bubble))
                .Set("positionTweenStat", new DialogTweenStat { StartValue = 2f, EndValue = 2.5f, Duration = 0.3f, Easing = Ease.OutBack })
                .Set("scaleTweenStat", new DialogTweenStat { StartValue = 0f, EndValue = 1f, Duration = 0.3f, Easing = Ease.OutBack });
            villager.GetComponent<NPCWithRandomPhrases>().Set("phrasesStorage", phrases).Set("phraseView", PhraseBubble);
        }

        private void HuntPlace(GameObject bear)
        {
            // The bear's interact starts with _canInteract false. WorldPlaceAddItemComponent then
            // gives the bear skin for the Blacksmith_GetBear quest.
            var hunt = Interact<WorldPlaceInteractComponent>(bear, false);
            bear.AddComponent<WorldPlaceAddItemComponent>().Set("_baseInteractComponent", hunt)
                .Set("_worldPlaceObject", bear.GetComponent<WorldPlaceObject>()).Set("_itemConfig", Items["Bear skin"])
                .Set("_questType", QuestType.Blacksmith_GetBear);
        }

        private void CreateFireToCupola()
        {
            // The required items are the three chain rewards, so all three chains feed the prepare
            // quest.
            var required = new List<InventoryItemConfig> { Items["Gunpowder"], Items["Cannonball"], Items["Fuse"] };
            // The quests run in the order PrepareToFire, CannonFire, RunBehindOut,
            // ExploreExternalPlace, TalkToWizard. The first two are tied to the cannon place.
            var prepare = Quest(Asset<PrepareToFireQuestConfig>("PrepareToFire"), QuestType.PrepareToFire, "Load the cannon");
            prepare.WorldPlaceType = WorldPlaceType.Cannon;
            prepare.RequiredItemConfigs = required;
            prepare.NextQuest = QuestType.CannonFire;
            var fire = Quest(Asset<CannonFireQuestConfig>("CannonFire"), QuestType.CannonFire, "Fire the cannon at the dome");
            fire.WorldPlaceType = WorldPlaceType.Cannon;
            fire.NextQuest = QuestType.RunBehindOut;
            var run = Quest(Asset<RunBehindCupolaQuestConfig>("RunBehindOut"), QuestType.RunBehindOut, "Run out through the hole");
            run.NextQuest = QuestType.ExploreExternalPlace;
            var explore = Quest(Asset<ExploreExternalPlaceQuestConfig>("ExploreExternalPlace"), QuestType.ExploreExternalPlace,
                "Look around outside");
            explore.NextQuest = QuestType.TalkToWizard;

            var wizard = Asset<DialogNodeGraph>("Wizard");
            var choice = Asset<AnswerNode>("Wizard answers");
            // Each wizard answer ends in a sentence whose function name is GoodEnd or BadEnd, the
            // same strings that the talk quest gets as GoodEndKey and BadEndKey.
            choice.Answers.Add(new Answer { Text = "I will stay and become a seller.", Node = Sentence("Wizard", "Wise choice. Welcome home.", null, "GoodEnd") });
            choice.Answers.Add(new Answer { Text = "I am leaving this village.", Node = Sentence("Wizard", "Then go, and never come back!", null, "BadEnd") });
            wizard.nodesList.Add(Sentence("Wizard", "So you broke my dome. What now?", choice));
            wizard.nodesList.Add(choice);
            var talk = Quest(Asset<TalkToWizardQuestConfig>("TalkToWizard"), QuestType.TalkToWizard, "Talk to the wizard");
            talk.GoodEndKey = "GoodEnd";
            talk.BadEndKey = "BadEnd";
            talk.DialogNodeGraph = wizard;
            // The catalog is built from _quests here, after every Quest call. CreateContext reads
            // this same catalog back.
            _quest.GetComponent<QuestModule>().Set("_questListConfig", Asset<QuestCatalog>("QuestCatalog").Set("Quests", _quests.ToArray()));

            // The cannon sits at z 40, facing the dome at z 60 across the village.
            var cannon = Place("Cannon", WorldPlaceType.Cannon, new Vector3(0, 0, 40));
            var barrel = Make("Barrel", new Vector3(0, 1, 0), cannon.transform);
            // The muzzle is 2 units along the barrel's z and serves as the cannon's _point. The
            // barrel's target rotation is (-10, 0, 0).
            var muzzle = Make("Muzzle", new Vector3(0, 0, 2), barrel.transform);
            var bullet = Make("Shell", Vector3.zero, null, typeof(Rigidbody), typeof(MonoTimer), typeof(Bullet));
            bullet.GetComponent<Bullet>().Set("_audioStorage", _audio).Set("_monoTimer", bullet.GetComponent<MonoTimer>());
            var shot = Make("Shot smoke", Vector3.zero, null, typeof(ParticleSystem));
            cannon.AddComponent<CannonPlace>().Set("_worldPlaceInteractComponent", Interact<WorldPlaceInteractComponent>(cannon))
                .Set("_point", muzzle.transform).Set("_barrel", barrel.transform).Set("_targetRotation", new Vector3(-10, 0, 0))
                .Set("_force", 30f).Set("_bulletPrefab", Engine.Prefab(bullet.GetComponent<Rigidbody>()))
                .Set("_particle", Engine.Prefab(shot.GetComponent<ParticleSystem>()));

            var dome = Make("Dome", new Vector3(0, 0, 60), null, typeof(CannonQuestCupolaController));
            Dome = Make("Whole dome", Vector3.zero, dome.transform, typeof(Cupola));
            BrokenDome = Make("Broken dome", Vector3.zero, dome.transform);
            // The broken dome starts inactive, so Look prints the dome as whole until it is
            // activated.
            BrokenDome.SetActive(false);
            dome.GetComponent<CannonQuestCupolaController>().Set("_cupola", Dome).Set("_breakingCupola", BrokenDome);
            // The hole trigger sits at z 58, 2 units before the dome's centre, with a radius of
            // 1.5.
            Make("Hole", new Vector3(0, 0, 58), null, typeof(HoleTriggerSensor)).Trigger(1.5f);

            var flight = Make("Helicopter flight", Vector3.zero, null, typeof(HelicopterController), typeof(AudioSource));
            var helicopter = Make("Helicopter", new Vector3(-40, 20, 70), flight.transform, typeof(Helicopter));
            // The helicopter starts at the same point as Start, and its _speed is 720.
            Helicopter = helicopter.GetComponent<Helicopter>().Set("_speed", 720f)
                .Set("_blades", Make("Blades", new Vector3(0, 2, 0), helicopter.transform).transform);
            // Start and Finish are 80 apart along x at height 20. With a Duration of 4 and Linear
            // easing, a tween between them covers 20 units per second.
            flight.GetComponent<HelicopterController>().Set("_startPoint", Make("Start", new Vector3(-40, 20, 70), flight.transform).transform)
                .Set("_finishPoint", Make("Finish", new Vector3(40, 20, 70), flight.transform).transform)
                .Set("_helicopter", Helicopter).Set("_audioSource", flight.GetComponent<AudioSource>()).Set("_audioStorage", _audio)
                .Set("_tweenStat", new TweenStat { Duration = 4f, Easing = Ease.Linear });
        }

        private void CreateContext()
        {
            // All the installers sit on the SceneContext object. Each MonoInstaller on it is then
            // added to Context.Installers.
            var context = Make("SceneContext", Vector3.zero, null, typeof(SceneContext), typeof(ApplicationInstaller),
                typeof(GameInstaller), typeof(InventoryInstaller), typeof(TutorialInstaller), typeof(AudioInstaller),
                typeof(CharacterInstaller), typeof(QuestInstaller), typeof(DialogsInstaller));
            context.GetComponent<AudioInstaller>().Set("_audioStorage", _audio);
            // QuestInstaller gets the very catalog that QuestModule holds, read back through Get,
            // so CreateFireToCupola must already have run.
            context.GetComponent<QuestInstaller>().Set("_questCatalog", _quest.GetComponent<QuestModule>().Get<QuestCatalog>("_questListConfig"));
            Context = context.GetComponent<SceneContext>();
            Context.Installers.AddRange(context.GetComponents<MonoInstaller>());
        }
    }
}
