/*
 * Builds the scene, joins three players through the PlayerManager, opens the wrist menu on the
 * left wrist and prints what it shows: whether it is open there, each tab's label, the player
 * count and room code labels, and the first text in each player list entry.
 */
using System;
using System.Linq;
using Bowser.Menus;
using TMPro;
using UnityEngine;

namespace Bowser.Example
{
    /// <summary>The host's part: starts the scene, plays what the network and the player do, prints the menu.</summary>
    public static class Program
    {
        public static void Main()
        {
            var scene = new Scene();
            scene.app.PlayerManager.OnPlayerJoined(1, "You");
            scene.app.PlayerManager.OnPlayerJoined(2, "Mario");
            scene.app.PlayerManager.OnPlayerJoined(3, "Luigi");
            WristMenuUIViewData menu = scene.OpenMenu(scene.leftWrist);

            Console.WriteLine($"Wrist menu open on the left wrist: {scene.app.WristMenuInteractionHandler.IsMenuActiveOnLeftWrist}");
            Console.WriteLine("Tabs: " + string.Join(" | ", menu.menuContainerViewData.tabContainer.GetComponentsInChildren<MenuSectionUIButtonData>(true)
                .Select(tab => tab.label.text)));
            // Passing false leaves out inactive objects, so Single throws unless exactly one
            // active player list view is under the menu.
            var playerList = menu.GetComponentsInChildren<PlayerListMenuViewData>(false).Single();
            Console.WriteLine($"Players {playerList.playerCountLabel.text}, room {playerList.roomCodeLabel.text}:");
            for (int i = 0; i < playerList.playerListContainer.childCount; i++)
            {
                Transform entry = playerList.playerListContainer.GetChild(i);
                Console.WriteLine("  " + entry.GetComponentsInChildren<TextMeshProUGUI>(true).First().text);
            }
        }
    }
}
