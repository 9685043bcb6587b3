/*
 * Wires the wrist menu together once in Start: it creates the shared managers, copies the wrist
 * menu from its prefab and adds three tabs to the menu container. For each tab it creates a view
 * from its prefab, wraps it in a controller and registers it under the tab's ID, with settings
 * split further into audio and locomotion categories. It then builds the leave, block and unblock
 * popups, gives the player list its block support, and joins the menu view and a trigger copy on
 * each hand into a WristMenuInteractionHandler. One MenuTracking and one BowserButtonUIHandler are
 * shared by the controllers that take them. Update, LateUpdate and OnDestroy then tick and stop
 * those objects.
 */
using Bowser.Core;
using Bowser.Legacy;
using Bowser.Menus;
using Bowser.Settings;
using Fidelity.Localization;
using PlayerManager;
using UnityEngine;

namespace Bowser
{
    /// <summary>The start: creates the hand and wrist menu's classes, joins them and ticks them.</summary>
    public class BowserApplication : MonoBehaviour
    {
        /// <summary>
        /// Static, set true only in OnApplicationQuit and back to false at the start of each Start.
        /// </summary>
        public static bool IsQuitting { get; private set; }

        public LocalPlayerData localPlayerData;
        public WristMenuPrefabsData wristMenuPrefabs;

        [Header("Views")]
        public MenuViewPrefab playerListView;
        public MenuViewPrefab settingsView;
        public MenuViewPrefab audioSettingsView;
        public MenuViewPrefab locomotionSettingsView;
        public MenuViewPrefab helpView;
        public MenuViewPrefab leavePopupView;
        public MenuViewPrefab blockPopupView;
        public MenuViewPrefab unblockPopupView;

        [Header("Tabs")]
        public MenuSectionInfo playersTab;
        public MenuSectionInfo settingsTab;
        public MenuSectionInfo helpTab;
        public MenuSectionInfo audioCategory;
        public MenuSectionInfo locomotionCategory;

        [Header("Room")]
        public int maxPlayerCount = 8;
        public int localPlayerActorNumber = 1;
        /// <summary>
        /// Each player list controller gets its own NetworkedRoomData built from this code.
        /// </summary>
        public string roomCode;

        public LocalPlayer LocalPlayer { get; private set; }
        public PlayerManager.PlayerManager PlayerManager { get; private set; }
        public MuteManager MuteManager { get; private set; }
        public BlockManager BlockManager { get; private set; }
        public WristMenuBlockerHandler WristMenuBlockerHandler { get; private set; }
        public WristMenuInteractionHandler WristMenuInteractionHandler { get; private set; }
        public MenuContainerViewController MenuContainer { get; private set; }
        public PlayerListMenuViewController PlayerList { get; private set; }

        private BowserButtonUIHandler buttonUIHandler;
        private WristMenuView wristMenuView;
        private HelpMenuUIViewController help;

        private void Start()
        {
            IsQuitting = false;
            var tracking = new MenuTracking();
            LocalPlayer = new LocalPlayer(localPlayerData);
            PlayerManager = new PlayerManager.PlayerManager(maxPlayerCount, localPlayerActorNumber);
            MuteManager = new MuteManager(localPlayerActorNumber);
            BlockManager = new BlockManager();
            WristMenuBlockerHandler = new WristMenuBlockerHandler();
            buttonUIHandler = new BowserButtonUIHandler();

            // Uses the UI menu prefab when one is set and falls back to menuViewPrefab; Unity's
            // bool conversion treats a missing or destroyed object as false.
            WristMenuViewData wristMenuData = Instantiate(wristMenuPrefabs.menuUIViewPrefab ? wristMenuPrefabs.menuUIViewPrefab : wristMenuPrefabs.menuViewPrefab);
            // Every view and popup below is created through this container, so it has to exist
            // first.
            MenuContainer = new MenuContainerViewController(wristMenuData.menuContainerViewData, tracking);
            MenuContainer.AddTab(playersTab);
            MenuContainer.AddTab(settingsTab);
            MenuContainer.AddTab(helpTab);

            // The data type made from the prefab decides the controller: 3D list data gets the 3D
            // controller, and anything else is cast to the UI data, which throws
            // InvalidCastException if it is neither.
            var playerListData = MenuContainer.CreateView<PlayerListMenuViewData>(playerListView, playersTab.ID);
            PlayerList = playerListData is PlayerListMenu3DViewData playerList3DData
                ? new PlayerListMenu3DViewController(playerList3DData, PlayerManager, new NetworkedRoomData(roomCode), MuteManager, tracking)
                : new PlayerListMenuUIViewController((PlayerListMenuUIViewData)playerListData, PlayerManager, new NetworkedRoomData(roomCode), MuteManager, tracking);
            MenuContainer.RegisterView(PlayerList, playersTab.ID);

            var settingsData = MenuContainer.CreateView<CategoryViewData>(settingsView, settingsTab.ID);
            var settings = new CategoryViewController(settingsData);
            MenuContainer.RegisterView(settings, settingsTab.ID);
            settings.AddCategory(audioCategory);
            settings.AddCategory(locomotionCategory);

            // Each Setting gets a string key and a default; the three volumes start at 0.5 and
            // push-to-talk starts off.
            var audioSettings = new AudioSettingsMenuViewController(
                MenuContainer.CreateSubview<AudioSettingsMenuViewData>(audioSettingsView, settingsTab.ID, audioCategory.ID),
                new Setting<float>("MusicVolume", 0.5f), new Setting<float>("SfxVolume", 0.5f), new Setting<float>("VoiceVolume", 0.5f),
                new Setting<bool>("PushToTalk", false), buttonUIHandler, tracking);
            MenuContainer.RegisterView(audioSettings, settingsTab.ID, audioCategory.ID);

            // Locomotion defaults are standing, teleport, medium speed, camera-oriented direction,
            // move-turn controls and snap turning at medium speed, which GetTurnAngle maps to 45
            // degrees.
            var locomotionSettings = new LocomotionSettingsMenuViewController(
                MenuContainer.CreateSubview<LocomotionSettingsMenuViewData>(locomotionSettingsView, settingsTab.ID, locomotionCategory.ID),
                new Setting<SitStandingMode>("SitStandingMode", SitStandingMode.Standing),
                new Setting<MovementManager.MovementType>("MovementType", MovementManager.MovementType.Teleport),
                new Setting<SmoothMovementData.SpeedSetting>("SmoothMovementSpeed", SmoothMovementData.SpeedSetting.Medium),
                new Setting<SmoothMovementData.MoveType>("SmoothMovementDirection", SmoothMovementData.MoveType.CameraOriented),
                new Setting<SmoothMovementData.FixedInputControllerMode>("SmoothMovementControls", SmoothMovementData.FixedInputControllerMode.MoveTurn),
                new Setting<SmoothMovementData.TurnType>("SmoothMovementTurnType", SmoothMovementData.TurnType.Snap),
                new Setting<SmoothMovementData.TurnSpeedSetting>("SmoothMovementTurnSpeed", SmoothMovementData.TurnSpeedSetting.Medium),
                buttonUIHandler, tracking);
            MenuContainer.RegisterView(locomotionSettings, settingsTab.ID, locomotionCategory.ID);

            // Kept in a field, unlike the settings controllers, because OnDestroy stops it.
            help = new HelpMenuUIViewController(MenuContainer.CreateView<HelpMenuUIViewData>(helpView, helpTab.ID), tracking);
            MenuContainer.RegisterView(help, helpTab.ID);


            // Application.Quit is the action the leave popup is given to run.
            var leavePopup = new LeavePopupViewController(Application.Quit, MenuContainer.CreatePopupView<LeavePopupViewData>(leavePopupView), MenuContainer, tracking);
            // Block and unblock use the same controller type and the same BlockManager, differing
            // only in their prefabs.
            var blockPopup = new BlockPopupUIViewController(MenuContainer.CreatePopupView<BlockPopupUIViewData>(blockPopupView), BlockManager, MenuContainer, Locale.Instance, tracking);
            var unblockPopup = new BlockPopupUIViewController(MenuContainer.CreatePopupView<BlockPopupUIViewData>(unblockPopupView), BlockManager, MenuContainer, Locale.Instance, tracking);
            MenuContainer.RegisterPopupView(leavePopup);
            MenuContainer.RegisterPopupView(blockPopup);
            MenuContainer.RegisterPopupView(unblockPopup);
            // Runs after all three popups are registered and hands the list both block popups with
            // the container.
            PlayerList.AddBlockingSupport(BlockManager, blockPopup, unblockPopup, MenuContainer);

            wristMenuView = wristMenuData is WristMenuUIViewData wristMenuUIData
                ? new WristMenuUIView(wristMenuUIData, MenuContainer, LocalPlayer, leavePopup, tracking)
                : new WristMenuView(wristMenuData, MenuContainer, LocalPlayer, leavePopup, tracking);
            wristMenuView.Hide();
            WristMenuInteractionHandler = new WristMenuInteractionHandler(wristMenuView,
                CreateMenuTrigger(wristMenuPrefabs.leftMenuTriggerPrefab, Handedness.Left),
                CreateMenuTrigger(wristMenuPrefabs.rightMenuTriggerPrefab, Handedness.Right),
                LocalPlayer, WristMenuBlockerHandler);
        }

        private WristMenuTriggerData CreateMenuTrigger(WristMenuTriggerData prefab, Handedness handedness)
        {
            // Parents each copy under that hand's menuContainer and resets its local transform, so
            // the trigger follows the wrist's pose exactly.
            WristMenuTriggerData menuTrigger = Instantiate(prefab, localPlayerData.GetHandReferences(handedness).menuContainer);
            menuTrigger.transform.ResetTransform();
            return menuTrigger;
        }

        private void Update()
        {
            // Interaction is ticked before the button effects each frame; LateUpdate then runs the
            // view's LateTick after every Update has run.
            WristMenuInteractionHandler.Tick();
            buttonUIHandler.Tick();
        }

        private void LateUpdate()
        {
            wristMenuView.LateTick();
        }

        private void OnApplicationQuit()
        {
            IsQuitting = true;
        }

        private void OnDestroy()
        {
            WristMenuInteractionHandler.Stop();
            buttonUIHandler.Stop();
            help.Stop();
            PlayerList.Stop();
        }
    }
}
