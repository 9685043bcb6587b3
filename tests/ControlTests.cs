/*
 * Checks UI helpers on bare GameObjects, outside the wrist menu. It covers a button that tints
 * every listed graphic for each selection state and swaps sprites on some, that button left alone
 * while its object is inactive, a text reference that forwards to whichever text component it
 * holds, and a click listener that passes pointer clicks on. Scene.Send and Scene.Click deliver
 * the pointer events, and the assertions read colours, sprites and texts straight after each one.
 */
using System;
using Bowser.Example;
using Bowser.Menus;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Bowser.Tests
{
    public class ControlTests
    {
        [Fact]
        public void MultiGraphicButtonTintsEveryGraphicForEachStateAndSwapsSprites()
        {
            // The settings component is added alongside the button, and its entries are assigned
            // only afterwards, so the button is expected to read the entries when a state changes
            // rather than when it is created.
            var button = new GameObject("Button", typeof(MultiGraphicSettings), typeof(MultiGraphicButton)).GetComponent<MultiGraphicButton>();
            var tinted = new GameObject("Tinted").AddComponent<Image>();
            var swapped = new GameObject("Swapped").AddComponent<Image>();
            // Every state gets a distinct colour, so each assertion below pins down exactly which
            // state was applied last.
            var colors = new ColorBlock
            {
                normalColor = Color.white, highlightedColor = Color.yellow, pressedColor = Color.black,
                selectedColor = Color.cyan, disabledColor = Color.magenta,
            };
            // The normal and disabled sprites stay unset, so after the pointer leaves, the
            // sprite-swap graphic is expected to have no override sprite at all.
            var sprites = new SpriteState { highlightedSprite = new Sprite(), pressedSprite = new Sprite(), selectedSprite = new Sprite() };
            // The first entry keeps the default transition, which never sets overrideSprite. The
            // second uses sprite swap and, as the yellow check on it shows, is still tinted as
            // well.
            button.GetComponent<MultiGraphicSettings>().entries = new[]
            {
                new MultiGraphicSettings.Entry { graphic = tinted, colors = colors },
                new MultiGraphicSettings.Entry { graphic = swapped, colors = colors, transition = Selectable.Transition.SpriteSwap, spriteState = sprites },
            };

            // Enter gives highlighted (yellow), exit gives normal (white) and down gives pressed
            // (black). After up the button is still selected, so it shows cyan with the selected
            // sprite rather than the normal state.
            Scene.Send(button, ExecuteEvents.pointerEnterHandler);
            Assert.Equal(Color.yellow, tinted.color);
            Assert.Equal(Color.yellow, swapped.color);
            Assert.Same(sprites.highlightedSprite, swapped.overrideSprite);
            Assert.Null(tinted.overrideSprite);
            Scene.Send(button, ExecuteEvents.pointerExitHandler);
            Assert.Equal(Color.white, tinted.color);
            Assert.Null(swapped.overrideSprite);
            Scene.Send(button, ExecuteEvents.pointerDownHandler);
            Assert.Equal(Color.black, tinted.color);
            Assert.Same(sprites.pressedSprite, swapped.overrideSprite);
            Scene.Send(button, ExecuteEvents.pointerUpHandler);
            Assert.Equal(Color.cyan, swapped.color);
            Assert.Same(sprites.selectedSprite, swapped.overrideSprite);
            // Turning interactable off must apply the disabled colour at once, without any further
            // pointer event.
            button.interactable = false;
            Assert.Equal(Color.magenta, tinted.color);
        }

        [Fact]
        public void MultiGraphicButtonChangesNothingWhileInactive()
        {
            var button = new GameObject("Button", typeof(MultiGraphicSettings), typeof(MultiGraphicButton)).GetComponent<MultiGraphicButton>();
            var graphic = new GameObject("Graphic").AddComponent<Image>();
            button.GetComponent<MultiGraphicSettings>().entries = new[] { new MultiGraphicSettings.Entry { graphic = graphic } };
            // The object is deactivated first, so the disabled transition below must not run and
            // the graphic keeps Image's default white.
            button.gameObject.SetActive(false);

            button.interactable = false;

            Assert.Equal(Color.white, graphic.color);
        }

        [Fact]
        public void TextComponentReferenceUsesTheTextComponentItHoldsAndNeedsOneUnlessQuitting()
        {
            // The scene is built only for its setup; the variable is never read.
            var scene = new Scene();
            // Each reference is given one text component under the field name shown: a UGUI text
            // for one and a 3D text for the other. Reading the text back checks that the round
            // trip went through the component it holds.
            var ui = Scene.Set(new TextComponentReference(), "textMeshProUGUI", new GameObject("UI").AddComponent<TextMeshProUGUI>());
            var world = Scene.Set(new TextComponentReference(), "textMeshPro", new GameObject("3D").AddComponent<TextMeshPro>());
            ui.text = "ui";
            world.text = "3d";
            Assert.Equal("ui", ui.text);
            Assert.Equal("3d", world.text);

            var empty = new TextComponentReference();
            // A reference that holds neither component throws NotSupportedException on both get
            // and set.
            Assert.Throws<NotSupportedException>(() => empty.text);
            Assert.Throws<NotSupportedException>(() => empty.text = "lost");

            // Once Application.Quit has set BowserApplication.IsQuitting, the same empty reference
            // stops throwing: the set is dropped and the get gives null.
            Application.Quit();
            Assert.True(BowserApplication.IsQuitting);
            empty.text = "lost";
            Assert.Null(empty.text);
        }

        [Fact]
        public void PointerClickListenerPassesTheClickOn()
        {
            var listener = new GameObject("Listener").AddComponent<PointerClickListener>();
            PointerEventData clicked = null;
            listener.onPointerClick = eventData => clicked = eventData;

            // Only the arrival of some PointerEventData at onPointerClick is checked, not its
            // contents.
            Scene.Click(listener);

            Assert.NotNull(clicked);
        }
    }
}
