/*
 * Drives the players tab through the player manager. Joining and leaving rebuild the entry list,
 * secondary-info providers fill each entry's second line, and each entry's mute and block buttons
 * act through the mute manager, the block popups and the block manager. Most tests use the 2D list
 * that OpenMenuTests opens; one wires its own controller without block support, and the last
 * builds Scene(true), whose 3D list pages its entries. Entries are read by position: the first
 * text is the name, the second the secondary info, and the mute button is at index 0 and the block
 * button at index 2.
 */
using System.Linq;
using Bowser.Example;
using Bowser.Menus;
using PlayerManager;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Bowser.Tests
{
    public class PlayerListTests : OpenMenuTests
    {
        private PlayerListMenuViewData List => View<PlayerListMenuViewData>();
        /// <summary>
        /// Entries are the list container's children in display order.
        /// </summary>
        private Transform Entry(int index) => List.playerListContainer.GetChild(index);
        private static string[] Texts(Transform entry) => entry.GetComponentsInChildren<TextMeshProUGUI>(true).Select(text => text.text).ToArray();
        private static Button[] Buttons(Transform entry) => entry.GetComponentsInChildren<Button>(true);
        /// <summary>
        /// Popups are picked by their position in the popup container: 1 is the block popup and 2
        /// the unblock popup, both BlockPopupUIViewData.
        /// </summary>
        private T Popup<T>(int index) where T : Component => menu.menuContainerViewData.popupContainer.GetChild(index).GetComponent<T>();

        private void Join(params string[] names)
        {
            foreach (string name in names)
            {
                // Each argument has the form "actorNumber:name", so "2:Mario" joins actor 2 under
                // the name Mario.
                scene.app.PlayerManager.OnPlayerJoined(int.Parse(name.Split(':')[0]), name.Split(':')[1]);
            }
        }

        [Fact]
        public void EntriesFollowPlayersJoiningAndLeavingWithTheLocalPlayerFirst()
        {
            // Although actor 2 joins first, actor 1 ("You") is listed first and the others follow
            // in join order.
            Join("2:Mario", "1:You", "3:Luigi");

            Assert.Equal(new[] { "You", "Mario", "Luigi" }, Enumerable.Range(0, 3).Select(i => Texts(Entry(i))[0]));
            // The count shows players over a capacity of 8, and the room code label reads BWSR42
            // from the scene's setup.
            Assert.Equal("3/8", List.playerCountLabel.text);
            Assert.Equal("BWSR42", List.roomCodeLabel.text);
            // The local player's entry hides its block button, while other players' entries show
            // it.
            Assert.False(Buttons(Entry(0))[2].gameObject.activeSelf);
            Assert.True(Buttons(Entry(1))[2].gameObject.activeSelf);

            // Leaving removes that actor's entry, so Luigi moves up to index 1 and the count drops
            // to 2/8.
            scene.app.PlayerManager.OnPlayerLeft(2);
            Assert.Equal(2, List.playerListContainer.childCount);
            Assert.Equal("Luigi", Texts(Entry(1))[0]);
            Assert.Equal("2/8", List.playerCountLabel.text);
        }

        private class LevelProvider : IPlayerSecondaryInfoProvider
        {
            public PlayerListMenuViewController playerList;

            /// <summary>
            /// Answers each new entry with "Level" and ten times the actor number: actor 2 gets
            /// "Level 20", actor 1 "Level 10".
            /// </summary>
            public void OnPlayerEntryAdded(int actorNumber) => playerList.TrySettingPlayerSecondaryInfo(actorNumber, $"Level {actorNumber * 10}");
        }

        [Fact]
        public void SecondaryInfoFillsTheEntrysSecondLine()
        {
            // The provider is registered before anyone joins, so it sees every entry that is
            // added.
            scene.app.PlayerList.AddPlayerSecondaryInfoProvider(new LevelProvider { playerList = scene.app.PlayerList });
            Join("1:You", "2:Mario");
            // Setting the info directly replaces actor 1's "Level 10" with "Host", and actor 9,
            // who has no entry, is ignored without an exception.
            scene.app.PlayerList.TrySettingPlayerSecondaryInfo(1, "Host");
            scene.app.PlayerList.TrySettingPlayerSecondaryInfo(9, "Gone");

            Assert.Equal(new[] { "You", "Host" }, Texts(Entry(0)));
            Assert.Equal(new[] { "Mario", "Level 20" }, Texts(Entry(1)));
        }

        [Fact]
        public void MuteButtonTogglesThePlayersMuteAndTheLocalMuteStateIsFollowed()
        {
            using var logs = new Logs();
            Join("1:You", "2:Mario");
            // The muted indicator is the first child of the entry's mute button.
            GameObject muted = Buttons(Entry(1))[0].transform.GetChild(0).gameObject;

            // Each click flips the player's mute state in MuteManager and the indicator, and
            // tracks the new state.
            Scene.Click(Buttons(Entry(1))[0]);
            Assert.True(scene.app.MuteManager.IsPlayerMuted(2));
            Assert.True(muted.activeSelf);
            Scene.Click(Buttons(Entry(1))[0]);
            Assert.False(scene.app.MuteManager.IsPlayerMuted(2));
            Assert.False(muted.activeSelf);
            Assert.Equal(new[] { "Log: HandMenuMuteAction players True", "Log: HandMenuMuteAction players False" }, logs.messages);

            // Muting the local player through the manager, with no click at all, is still expected
            // to show on the local entry's indicator.
            scene.app.MuteManager.SetPlayerMuted(1, true, "PushToTalk", true);
            Assert.True(Buttons(Entry(0))[0].transform.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void BlockAndUnblockGoThroughTheirPopupsAndDimTheEntry()
        {
            using var logs = new Logs();
            Join("1:You", "2:Mario");
            var blockPopup = Popup<BlockPopupUIViewData>(1);
            var unblockPopup = Popup<BlockPopupUIViewData>(2);

            // For a player who is not blocked, the block button opens the block popup, whose text
            // names the player.
            Scene.Click(Buttons(Entry(1))[2]);
            Assert.True(blockPopup.gameObject.activeSelf);
            Assert.Equal("Block Mario? You will no longer see or hear them.", blockPopup.blockPlayerText.text);
            Scene.Click(blockPopup.confirmButton);
            // A NetworkedPlayer with the same actor number and name is enough for the block
            // manager to report the block.
            Assert.True(scene.app.BlockManager.HasLocalPlayerBlockedPlayer(new NetworkedPlayer(2, "Mario", false)));
            // A blocked entry is drawn at half alpha through its CanvasGroup, and the popup
            // switches to its confirmed part until it is closed, after which the list is shown
            // again.
            Assert.Equal(0.5f, Entry(1).GetComponent<CanvasGroup>().alpha);
            Assert.True(blockPopup.confirmedRoot.gameObject.activeSelf);
            Assert.Equal("Mario has been blocked.", blockPopup.blockedPlayerText.text);
            Scene.Click(blockPopup.closeButton);
            Assert.False(blockPopup.gameObject.activeSelf);
            Assert.True(List.gameObject.activeSelf);

            // For a blocked player the same button opens the unblock popup instead; cancel closes
            // it and leaves the block in place.
            Scene.Click(Buttons(Entry(1))[2]);
            Assert.Equal("Unblock Mario?", unblockPopup.blockPlayerText.text);
            Scene.Click(unblockPopup.cancelButton);
            Assert.False(unblockPopup.gameObject.activeSelf);
            Scene.Click(Buttons(Entry(1))[2]);
            Scene.Click(unblockPopup.confirmButton);
            // Confirming unblock restores full alpha. Only confirmed actions are tracked, True for
            // block and False for unblock; the cancel adds nothing.
            Assert.Equal(1, Entry(1).GetComponent<CanvasGroup>().alpha);
            Assert.Equal(new[] { "Log: HandMenuBlockAction players True", "Log: HandMenuBlockAction players False" }, logs.messages);
        }

        [Fact]
        public void BlockingWithoutBlockingSupportIsWarned()
        {
            using var logs = new Logs();
            var playerManager = new PlayerManager.PlayerManager(4, 1);
            var list = Object.Instantiate((PlayerListMenuUIViewData)List);
            // This controller gets a player manager, room data, a mute manager and tracking, but
            // no block manager, so its block button can only warn.
            new PlayerListMenuUIViewController(list, playerManager, new NetworkedRoomData("R"), new MuteManager(1), new MenuTracking());
            playerManager.OnPlayerJoined(2, "Mario");

            // Mario is the only entry here, so child 0 is his and button 2 his block button.
            Scene.Click(Buttons(list.playerListContainer.GetChild(0))[2]);

            Assert.Single(logs.messages, message => message.StartsWith("Warning: Blocking functionality has not been added"));
        }
    
        [Fact]
        public void The3DListHasSelectableButtonsWithLabelsAndPages()
        {
            // Scene(true) is the setup whose menu holds the 3D player list.
            var scene3D = new Scene(true);
            var list = scene3D.OpenMenu(scene3D.leftWrist).GetComponentsInChildren<PlayerListMenu3DViewData>(true).Single();
            for (int actorNumber = 1; actorNumber <= 6; actorNumber++)
            {
                scene3D.app.PlayerManager.OnPlayerJoined(actorNumber, $"Player {actorNumber}");
            }
            // Child 1 is actor 2, because actor 1 is listed first.
            var entry = list.playerListContainer.GetChild(1).GetComponent<PlayerListPlayer3DEntryData>();
            TextMeshPro muteLabel = entry.muteButton.GetComponentsInChildren<TextMeshPro>(true)[0];
            TextMeshPro blockLabel = entry.blockButton.GetComponentsInChildren<TextMeshPro>(true)[0];
            Assert.Equal("6/8", list.playerCountLabel.text);
            Assert.Equal(("Mute", "Block"), (muteLabel.text, blockLabel.text));
            Assert.False(list.playerListContainer.GetChild(0).GetComponent<PlayerListPlayer3DEntryData>().blockButton.gameObject.activeSelf);

            // Mute acts on the click, but the block only takes effect after confirming in the
            // block popup, at the same container position as in the 2D list. Both labels then read
            // as the reverse action.
            Scene.Click(entry.muteButton);
            Scene.Click(entry.blockButton);
            var blockPopup = scene3D.Menu.menuContainerViewData.popupContainer.GetChild(1).GetComponent<BlockPopupUIViewData>();
            Scene.Click(blockPopup.confirmButton);
            Scene.Click(blockPopup.closeButton);
            Assert.Equal(("Unmute", "Unblock"), (muteLabel.text, blockLabel.text));

            // With six players the list shows four per page; next shows the last two, and previous
            // returns to the first page.
            Assert.Equal(new[] { true, true, true, true, false, false }, Enumerable.Range(0, 6).Select(i => list.playerListContainer.GetChild(i).gameObject.activeSelf));
            Scene.Click(list.nextButton);
            Assert.Equal(new[] { false, false, false, false, true, true }, Enumerable.Range(0, 6).Select(i => list.playerListContainer.GetChild(i).gameObject.activeSelf));
            Scene.Click(list.previousButton);
            Assert.True(list.playerListContainer.GetChild(0).gameObject.activeSelf);
        }
    }
}
