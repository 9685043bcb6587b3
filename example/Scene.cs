/*
 * Builds in code the objects BowserApplication expects to find assigned: head and wrist
 * transforms, a LocalPlayerData whose hands point at the wrists, and a template for the wrist
 * menu, its trigger, every view and popup and each list entry. Templates hang under one inactive
 * Prefabs object, and the application makes copies from them. The constructor assigns every field
 * the application reads, then runs a frame. OpenMenu, Click and Send act as the player's input by
 * posing a wrist and sending pointer events straight to components, while Menu and Trigger find
 * the copies under the wrists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Bowser.Core;
using Bowser.Interaction;
using Bowser.Menus;
using Bowser.UI3D;
using Fidelity.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Bowser.Example
{
    /// <summary>
    /// What the Unity scene and its prefabs would hold, built in code with blank placeholders: the player's head and
    /// wrists, the prefabs (kept under an inactive object, as templates) and BowserApplication. Also the input that
    /// the player's devices would give.
    /// </summary>
    public class Scene
    {
        public readonly BowserApplication app;
        public readonly Transform head;
        public readonly Transform leftWrist;
        public readonly Transform rightWrist;

        /// <summary>
        /// Parent of every template; it is deactivated before anything is added under it, so every
        /// template stays inactive in the hierarchy.
        /// </summary>
        private readonly Transform prefabs;

        /// <summary>
        /// playerList3D picks the 3D player list prefab over the UI one; Start then checks which
        /// data type the created view has and builds the matching controller.
        /// </summary>
        public Scene(bool playerList3D = false)
        {
            EngineLoop.Clear();
            prefabs = new GameObject("Prefabs").transform;
            prefabs.gameObject.SetActive(false);
            head = new GameObject("Head").transform;
            head.localPosition = new Vector3(0, 1.6f, 0);
            leftWrist = new GameObject("LeftWrist").transform;
            leftWrist.localPosition = new Vector3(-0.05f, 1.4f, 0.5f);
            rightWrist = new GameObject("RightWrist").transform;
            rightWrist.localPosition = new Vector3(0.05f, 1.4f, 0.5f);
            PoseWrist(leftWrist, false);
            PoseWrist(rightWrist, false);

            var player = new GameObject("Player").AddComponent<LocalPlayerData>();
            player.headset = head;
            // Each hand's menuContainer is its wrist, so CreateMenuTrigger parents that hand's
            // trigger copy under the wrist, which is where Trigger and Menu search.
            player.leftHand = new HandReferences { menuContainer = leftWrist };
            player.rightHand = new HandReferences { menuContainer = rightWrist };

            app = new GameObject("Bowser").AddComponent<BowserApplication>();
            app.localPlayerData = player;
            app.wristMenuPrefabs = WristMenuPrefabs();
            app.playerListView = playerList3D ? PlayerList3DView() : PlayerListView();
            app.settingsView = SettingsView();
            // Titles are paired by index with the SettingEntryData fields of the data type: four
            // here for audio, seven below for locomotion.
            app.audioSettingsView = SettingsSubview<AudioSettingsMenuViewData>("Sound Effects Volume", "Music Volume", "Voice Volume", "Push To Talk");
            app.locomotionSettingsView = SettingsSubview<LocomotionSettingsMenuViewData>("Seat Style", "Movement", "Movement Speed", "Turn Snap", "Turn Speed", "Controls", "Direction");
            app.helpView = HelpView();
            // The view comes back through out so the popup's confirm and cancel buttons can be
            // added to it after the prefab exists.
            app.leavePopupView = ViewPrefab(out LeavePopupViewData leavePopup);
            leavePopup.confirmButton = Add<Button>("Confirm", leavePopup);
            leavePopup.cancelButton = Add<Button>("Cancel", leavePopup);
            app.blockPopupView = BlockPopupView("Block");
            app.unblockPopupView = BlockPopupView("Unblock");
            // Each ID is the key Start passes to CreateView, CreateSubview and RegisterView to
            // file views under that tab or category.
            app.playersTab = Section("players", "Bowser/HandMenu/Tabs/Players");
            app.settingsTab = Section("settings", "Bowser/HandMenu/Tabs/Settings");
            app.helpTab = Section("help", "Bowser/HandMenu/Tabs/Help");
            app.audioCategory = Section("audio", "Bowser/HandMenu/Settings/Audio");
            app.locomotionCategory = Section("locomotion", "Bowser/HandMenu/Settings/Locomotion");
            app.roomCode = "BWSR42";
            // Runs only after every field BowserApplication.Start reads has been assigned.
            EngineLoop.RunFrame();
        }

        /// <summary>The wrist menu instance, once it has been opened on a wrist.</summary>
        public WristMenuUIViewData Menu => leftWrist.GetComponentsInChildren<WristMenuUIViewData>(true)
            .Concat(rightWrist.GetComponentsInChildren<WristMenuUIViewData>(true)).Single();

        /// <summary>
        /// Single throws unless exactly one trigger is under the wrist, inactive ones included, so
        /// this fails before the application has made its copies.
        /// </summary>
        public WristMenuTriggerData Trigger(Transform wrist) => wrist.GetComponentsInChildren<WristMenuTriggerData>(true).Single();

        /// <summary>Palm up (the trigger's up is world up) or palm down.</summary>
        public static void PoseWrist(Transform wrist, bool palmUp)
        {
            // Rotating 180 degrees about z turns the wrist's local up to world down; the wrist has
            // no parent, so its local rotation is its world rotation.
            wrist.localRotation = palmUp ? Quaternion.identity : Quaternion.Euler(0, 0, 180);
        }

        /// <summary>Turns the wrist palm-up in view and clicks the open button that appears.</summary>
        public WristMenuUIViewData OpenMenu(Transform wrist)
        {
            PoseWrist(wrist, true);
            EngineLoop.RunFrame();
            // The open button is a Selectable3D, whose OnPointerClick raises OnClicked and then
            // runs the actions added through AddOnClicked.
            Send(Trigger(wrist).openButton, ExecuteEvents.pointerClickHandler);
            EngineLoop.RunFrame();
            return Menu;
        }

        public static void Click(Component target) => Send(target, ExecuteEvents.pointerClickHandler);

        public static void Send<T>(Component target, ExecuteEvents.EventFunction<T> pointerEvent) where T : IEventSystemHandler
        {
            // Execute calls the handler on that one object only and does not walk up to its
            // parents, so the target itself must carry the handler.
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(), pointerEvent);
        }

        /// <summary>Sets a serialized field, as Unity does when it loads a scene.</summary>
        public static T Set<T>(T target, string field, object value)
        {
            // The runtime type is searched, private fields included; GetField gives null for a
            // name it cannot find, so a misspelled or renamed field makes SetValue throw
            // NullReferenceException at run time.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }

        private static MenuSectionInfo Section(string id, string localizedTextKey) => new MenuSectionInfo(id) { localizedTextKey = localizedTextKey };

        private static T Add<T>(string name, Component parent, params Type[] others) where T : Component
        {
            // Prepend twice puts RectTransform first and T second, before the extra types; e.g.
            // Add<MenuSectionUIButtonData>(name, parent, typeof(Button)) creates RectTransform,
            // MenuSectionUIButtonData and Button in that order.
            var gameObject = new GameObject(name, others.Prepend(typeof(T)).Prepend(typeof(RectTransform)).ToArray());
            // Passing false keeps the new object's local position, rotation and scale rather than
            // its world ones, so it sits at its parent's origin.
            gameObject.transform.SetParent(parent.transform, false);
            return gameObject.GetComponent<T>();
        }

        private static TextComponentReference TextReference(string name, Component parent, bool text3D = false)
        {
            // text3D chooses a world-space TextMeshPro, used by the 3D player list, over a canvas
            // TextMeshProUGUI; the component is written into the reference's matching field by
            // name.
            return text3D
                ? Set(new TextComponentReference(), "textMeshPro", Add<TextMeshPro>(name, parent))
                : Set(new TextComponentReference(), "textMeshProUGUI", Add<TextMeshProUGUI>(name, parent));
        }

        private MenuViewPrefab ViewPrefab<T>(out T view) where T : MenuViewData
        {
            // Each call adds a new wrapper under prefabs, so two calls with the same T, as for the
            // block and unblock popups, give two separate prefabs.
            var viewPrefab = Add<MenuViewPrefab>(typeof(T).Name, prefabs);
            view = Add<T>("View", viewPrefab);
            viewPrefab.menuView = view;
            return viewPrefab;
        }

        private WristMenuPrefabsData WristMenuPrefabs()
        {
            var wristMenuPrefabs = Add<WristMenuPrefabsData>("WristMenuPrefabs", prefabs);
            var trigger = Add<WristMenuTriggerData>("Trigger", prefabs);
            // CreateMenuTrigger resets each copy's local transform, so this transform takes the
            // wrist's rotation exactly, which is what PoseWrist relies on.
            trigger.triggerTransform = trigger.transform;
            trigger.openButton = Add<Selectable3D>("OpenButton", trigger);
            wristMenuPrefabs.leftMenuTriggerPrefab = trigger;
            wristMenuPrefabs.rightMenuTriggerPrefab = trigger;

            // Built as WristMenuUIViewData, so Start picks menuUIViewPrefab and wraps the copy in
            // a WristMenuUIView.
            var menu = Add<WristMenuUIViewData>("WristMenu", prefabs);
            // The container and the leave and close buttons are children of Rotate, so turning
            // that one transform turns them all.
            menu.rotateMenuTransform = Add<RectTransform>("Rotate", menu);
            var container = Add<MenuContainerViewData>("Container", menu.rotateMenuTransform);
            container.tabContainer = Add<RectTransform>("Tabs", container);
            container.viewContainer = Add<RectTransform>("Views", container);
            container.popupContainer = Add<RectTransform>("Popups", container);
            container.tabPrefab = SectionButton();
            menu.menuContainerViewData = container;
            menu.leaveButton = Add<Button>("Leave", menu.rotateMenuTransform);
            menu.closeButton = Add<Button>("Close", menu.rotateMenuTransform);
            wristMenuPrefabs.menuUIViewPrefab = menu;
            return wristMenuPrefabs;
        }

        private MenuSectionUIButtonData SectionButton()
        {
            // Button is one of the extra types, so the button field points at a component on the
            // section button's own object rather than on a child.
            var button = Add<MenuSectionUIButtonData>("SectionButton", prefabs, typeof(Button));
            button.button = button.GetComponent<Button>();
            button.graphic = Add<Image>("Background", button);
            button.label = Add<TextMeshProUGUI>("Label", button);
            button.icon = Add<Image>("Icon", button);
            return button;
        }

        private MenuViewPrefab PlayerListView()
        {
            MenuViewPrefab viewPrefab = ViewPrefab(out PlayerListMenuUIViewData view);
            view.playerListContainer = Add<RectTransform>("List", view);
            view.playerCountLabel = TextReference("Count", view);
            view.roomCodeLabel = TextReference("RoomCode", view);

            var entry = Add<PlayerListPlayerUIEntryData>("Entry", prefabs, typeof(CanvasGroup));
            var muteButton = Add<Button>("Mute", entry);
            // Set writes these by name, so a field renamed in the entry class breaks here at run
            // time, not at compile time.
            Set(entry, "nameLabel", Add<TextMeshProUGUI>("Name", entry));
            Set(entry, "secondaryInformationLabel", Add<TextMeshProUGUI>("SecondaryInformation", entry));
            Set(entry, "muteButton", muteButton);
            Set(entry, "muteActiveObject", Add<RectTransform>("Muted", muteButton).gameObject);
            Set(entry, "muteInactiveObject", Add<RectTransform>("Unmuted", muteButton).gameObject);
            Set(entry, "reportButton", Add<Button>("Report", entry));
            Set(entry, "blockButton", Add<Button>("Block", entry));
            Set(entry, "entryCanvasGroups", new[] { entry.GetComponent<CanvasGroup>() });
            view.playerEntryPrefab = entry;
            return viewPrefab;
        }

        private MenuViewPrefab PlayerList3DView()
        {
            MenuViewPrefab viewPrefab = ViewPrefab(out PlayerListMenu3DViewData view);
            view.playerListPagedContent = Add<PagedContentRect>("List", view);
            // The container and the paged content are one object, so anything placed in the
            // container is a child of the PagedContentRect.
            view.playerListContainer = view.playerListPagedContent.transform;
            view.playerCountLabel = TextReference("Count", view, true);
            view.roomCodeLabel = TextReference("RoomCode", view, true);
            view.previousButton = Add<Selectable3D>("Previous", view);
            view.nextButton = Add<Selectable3D>("Next", view);

            var entry = Add<PlayerListPlayer3DEntryData>("Entry", prefabs);
            Set(entry, "nameLabel", Add<TextMeshPro>("Name", entry));
            entry.muteButton = Add<Selectable3D>("Mute", entry);
            Set(entry, "muteLabel", Add<TextMeshPro>("Label", entry.muteButton));
            entry.reportButton = Add<Selectable3D>("Report", entry);
            entry.blockButton = Add<Selectable3D>("Block", entry);
            Set(entry, "blockLabel", Add<TextMeshPro>("Label", entry.blockButton));
            view.playerEntryPrefab = entry;
            return viewPrefab;
        }

        private MenuViewPrefab SettingsView()
        {
            MenuViewPrefab viewPrefab = ViewPrefab(out CategoryUIViewData view);
            var bar = Add<CategoryUIBarData>("CategoryBar", view);
            // Start adds two categories, audio and locomotion, to this view, so the bar holds more
            // than one.
            bar.autoHideIfSingleCategory = true;
            bar.scrollRect = Add<ScrollRect>("Scroll", bar);
            ((RectTransform)bar.scrollRect.transform).sizeDelta = new Vector2(300, 40);
            bar.container = Add<RectTransform>("Content", bar.scrollRect);
            bar.container.sizeDelta = new Vector2(240, 40);
            bar.previousButton = Add<Button>("Previous", bar);
            bar.nextButton = Add<Button>("Next", bar);
            view.categoryBar = bar;
            view.categoryPrefab = SectionButton();
            view.viewContainer = Add<RectTransform>("Views", view);
            return viewPrefab;
        }

        /// <summary>A settings view whose SettingEntryData fields, in order, get an entry with these titles.</summary>
        private MenuViewPrefab SettingsSubview<T>(params string[] titles) where T : MenuViewData
        {
            MenuViewPrefab viewPrefab = ViewPrefab(out T view);
            var buttonTriggers = new List<EventTrigger>();
            // GetFields lists public fields only; titles pair with them by index, so for audio the
            // first SettingEntryData field gets Sound Effects Volume. A title past the last field
            // makes entryFields[i] throw, and fields past the last title stay unset.
            FieldInfo[] entryFields = typeof(T).GetFields().Where(field => field.FieldType == typeof(SettingEntryData)).ToArray();
            for (int i = 0; i < titles.Length; i++)
            {
                var entry = Add<SettingUIEntryData>(titles[i], view);
                entry.titleLabel = Add<LocalizedText>("Title", entry, typeof(TextMeshProUGUI));
                entry.titleLabel.ShowRawText(titles[i]);
                entry.valueLabel = Add<LocalizedText>("Value", entry, typeof(TextMeshProUGUI));
                // The loop string is both the child's name and the entry field Set fills, so it
                // must match that field's name.
                foreach (string button in new[] { "previousButton", "nextButton" })
                {
                    var buttonEffect = Add<AnimatedScaleSelectableData>(button, entry, typeof(Button), typeof(EventTrigger));
                    buttonEffect.rectTransform = (RectTransform)buttonEffect.transform;
                    // Each entry adds two triggers, so audio's 4 entries give 8 and locomotion's 7
                    // give 14. BowserButtonUIHandler.SetUpButtonEffects looks up the
                    // AnimatedScaleSelectableData on each trigger's own object, which is why both
                    // go on one object here.
                    buttonTriggers.Add(buttonEffect.GetComponent<EventTrigger>());
                    Set(entry, button, buttonEffect.GetComponent<Button>());
                }
                entryFields[i].SetValue(view, entry);
            }
            Set(view, "buttonTriggers", buttonTriggers.ToArray());
            return viewPrefab;
        }

        private MenuViewPrefab HelpView()
        {
            MenuViewPrefab viewPrefab = ViewPrefab(out HelpMenuUIViewData view);
            view.pagedContent = Add<PagedContentRect>("Pages", view);
            view.pagedContent.itemsPerPage = 1;
            foreach (string page in new[] { "Moving", "Grabbing", "Wrist Menu" })
            {
                Add<TextMeshProUGUI>(page, view.pagedContent).text = page;
            }
            view.pageCounterLabel = TextReference("PageCounter", view);
            view.previousButton = Add<Button>("Previous", view);
            view.nextButton = Add<Button>("Next", view);
            return viewPrefab;
        }

        /// <summary>
        /// Only string IDs are stored; with action Block they are Bowser/HandMenu/Block/Confirm and
        /// Bowser/HandMenu/Block/Confirmed.
        /// </summary>
        private MenuViewPrefab BlockPopupView(string action)
        {
            MenuViewPrefab viewPrefab = ViewPrefab(out BlockPopupUIViewData view);
            // confirmRoot holds the question with its confirm and cancel buttons; confirmedRoot
            // holds the result text and a close button.
            view.confirmRoot = Add<RectTransform>("Confirm", view);
            view.blockPlayerText = Add<TextMeshProUGUI>("Text", view.confirmRoot);
            view.confirmBlockPlayerStringId = $"Bowser/HandMenu/{action}/Confirm";
            view.confirmButton = Add<Button>("Confirm", view.confirmRoot);
            view.cancelButton = Add<Button>("Cancel", view.confirmRoot);
            view.confirmedRoot = Add<RectTransform>("Confirmed", view);
            view.blockedPlayerText = Add<TextMeshProUGUI>("Text", view.confirmedRoot);
            view.confirmedBlockPlayerStringId = $"Bowser/HandMenu/{action}/Confirmed";
            view.closeButton = Add<Button>("Close", view.confirmedRoot);
            return viewPrefab;
        }
    }
}
