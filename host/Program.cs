/*
 * Reads commands from standard input, one per line, and drives the game with them. Main builds the
 * scene with World.Load, calls Engine.Run(1) once, then hands each line to Run until input ends or
 * Run returns false. Run splits the line into words, skips blank lines and lines starting with #,
 * echoes the rest after "> ", and dispatches on the first word. Some commands call Engine.Run
 * after acting and some do not. Look reads the World's UI components and scene objects, partly
 * through the reflection helper Get, and prints one text line for each visible element.
 */
using System;
using System.Globalization;
using System.Linq;
using cherrydev;
using Game.Meta.Inventory;
using Modules.BaseUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Unity's part: builds the world, runs the player loop and takes typed input, one command a
    /// line. See README for the commands.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var world = World.Load();
            Engine.Run(1);
            string line;
            // The loop body is empty because reading and running both happen in the condition. The
            // loop stops when ReadLine returns null at end of input, or when Run returns false for
            // quit.
            while ((line = Console.ReadLine()) != null && Run(world, line))
            {
            }
        }

        /// <summary>Runs one command; false when the player quits.</summary>
        public static bool Run(World world, string line)
        {
            // RemoveEmptyEntries drops repeated spaces, so "wait   3" yields two words. The
            // argument below is rejoined with single spaces.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # return at once, with no echo and no
            // Engine.Run.
            if (words.Length == 0 || words[0].StartsWith("#"))
                return true;
            Console.WriteLine("> " + line.Trim());
            var argument = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "key":
                    // Parsing ignores case, so "key return" matches KeyCode.Return. An unknown key
                    // name throws ArgumentException, which Run does not catch.
                    Input.PressKey(Enum.Parse<KeyCode>(argument, true));
                    Engine.Run(1);
                    break;
                case "axis":
                    // The last word is the value and every word between the command and the value
                    // forms the axis name. For example, "axis Mouse X 0.5" sets the axis "Mouse X"
                    // to 0.5. Unlike key and click, no Engine.Run follows.
                    Input.SetAxis(string.Join(" ", words.Skip(1).SkipLast(1)), Number(words.Last()));
                    break;
                case "wait":
                    // With no count, wait runs 1. A count that is not an integer throws
                    // FormatException.
                    Engine.Run(words.Length > 1 ? int.Parse(words[1]) : 1);
                    break;
                case "click":
                    // The button name is the whole argument, spaces included, and must be a key
                    // that World.UIButton put in Buttons. Any other name throws
                    // KeyNotFoundException.
                    world.Buttons[argument].onClick.Invoke();
                    Engine.Run(1);
                    break;
                case "slider":
                    // Only words[1] and words[2] are read, so the slider name is a single word,
                    // such as the Music and Sound that World registers. With fewer than three
                    // words the index throws.
                    world.Sliders[words[1]].value = Number(words[2]);
                    break;
                case "answer":
                    // Answers are shown numbered from 1 by Dialog, so "answer 2" selects index 1.
                    world.Dialog.SelectAnswer(int.Parse(argument) - 1);
                    Engine.Run(1);
                    break;
                case "look":
                    Console.WriteLine(Look(world));
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine($"Unknown command {words[0]}: key, axis, wait, click, slider, answer, look, quit");
                    break;
            }
            return true;
        }

        /// <summary>
        /// The invariant culture keeps the dot as the decimal separator, so "0.5" reads as one half
        /// in every locale.
        /// </summary>
        private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>What the screen shows: the renderer's stand-in.</summary>
        public static string Look(World world)
        {
            var lines = new System.Collections.Generic.List<string> { $"menu: {world.MenuService.GetCurrentMenu}" };
            if (world.Comic.IsComicShowing)
                lines.Add($"comic: {world.Comic.Get<Image>("_page").sprite.name} (Return turns the page)");
            if (world.Dialog.IsDialogStarted)
                lines.Add("dialog: " + Dialog(world.Dialog.CurrentNode));
            // The prompt line needs both an active panel and a non-empty key label. An active
            // panel with an empty key label prints nothing.
            if (world.Interaction.gameObject.activeSelf && Text(world.Interaction, "interactionKeyLabel") != "")
                lines.Add($"prompt: [{Text(world.Interaction, "interactionKeyLabel")}] {Text(world.Interaction, "interactionDescriptionLabel")}");
            // Each cell prints its 1-based slot and its item name, or "-" when the name label is
            // empty. It adds "[selected]" while its border image is enabled, for example "1 Apple
            // [selected] | 2 -".
            if (world.InventoryView.gameObject.activeSelf)
                lines.Add("inventory: " + string.Join(" | ", world.InventoryView.Get<System.Collections.Generic.List<InventoryItemCell>>("_cells")
                    .Select((cell, i) => $"{i + 1} {(Text(cell, "_itemName") == "" ? "-" : Text(cell, "_itemName"))}" +
                                         (cell.Get<Image>("_borderImage").enabled ? " [selected]" : ""))));
            // Quest lines are the texts of the active children under the list's _parent, in child
            // order.
            if (world.QuestList.gameObject.activeSelf)
                lines.Add("quests: " + string.Join(" | ", Children(world.QuestList.Get<Transform>("_parent"))
                    .Select(view => view.GetComponent<TMP_Text>().text)));
            // Each active icon prints its name and its anchored x rounded to a whole number. For
            // example, a QuestMarker at 37.6 prints "QuestMarker 38".
            if (world.Compass.gameObject.activeSelf)
                lines.Add("compass: " + string.Join(" | ", Children(world.Compass.Get<RectTransform>("_bar"))
                    .Select(icon => $"{icon.name} {Mathf.RoundToInt(((RectTransform)icon.transform).anchoredPosition.x)}")));
            if (world.Tutorial.gameObject.activeSelf)
                lines.Add("tutorial: " + world.Tutorial.GetComponentInChildren<TMP_Text>().text);
            if (world.PhraseBubble.gameObject.activeSelf)
                lines.Add("villager says: " + world.PhraseBubble.GetComponentInChildren<TMP_Text>().text);
            // The world line always prints the dome state, the farmer clip, the windmill speed and
            // the smoke state. The helicopter's position is added only while its object is active.
            // With no farmer state, the clip part is left empty.
            lines.Add($"world: dome {(world.BrokenDome.activeSelf ? "broken" : "whole")}" +
                      (world.Helicopter.gameObject.activeSelf ? $", helicopter at {world.Helicopter.transform.position}" : "") +
                      $", farmer {world.FarmerAnimancer.CurrentState?.Clip.name}, windmill speed {world.Windmill.Speed}" +
                      $", smoke {(world.Smoke.isPlaying ? "on" : "off")}");
            // The ?? "none" fallback covers a player whose AnimancerComponent has no current
            // state.
            var clip = world.Player.GetComponent<Animancer.AnimancerComponent>().CurrentState?.Clip.name ?? "none";
            lines.Add($"player: {world.Player.transform.position} {clip}");
            return string.Join(Environment.NewLine, lines);
        }

        private static string Text(Component owner, string field) => owner.Get<TMP_Text>(field).text;

        /// <summary>
        /// Inactive children are skipped, so hidden quest views or compass icons are not printed.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<GameObject> Children(Transform parent) =>
            Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Select(t => t.gameObject).Where(go => go.activeSelf);

        /// <summary>
        /// Any node that is not a SentenceNode is cast to AnswerNode. A node of another type throws
        /// InvalidCastException.
        /// </summary>
        private static string Dialog(Node node)
        {
            if (node is SentenceNode sentence)
                return $"{sentence.CharacterName}: {sentence.Sentence} (Return goes on)";
            var answers = ((AnswerNode)node).Answers;
            // Answers are listed from 1, separated by two spaces, with the same numbering the
            // answer command subtracts 1 from.
            return string.Join("  ", answers.Select((answer, i) => $"{i + 1}. {answer.Text}"));
        }
    }
}
