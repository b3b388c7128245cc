// The player's hands and eyes: typed clicks, typing, waiting and looking, and after each the new
// lines of the game log (and of the old log csbutton writes through move) and the new tips.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Holds what the player has not yet been shown. Output gathers lines until Output() drains it,
    /// tips remembers every Tip already printed, and logs remembers the last text read from each
    /// log, so every Collect adds only what is new.
    /// </summary>
    public class Commands
    {
        readonly StringBuilder output = new StringBuilder();
        /// <summary>
        /// HashSet.Add returns false for a Tip already in the set, so a tip that stays under
        /// tipposition for many frames is printed once, on the first frame it is seen.
        /// </summary>
        readonly HashSet<Tip> tips = new HashSet<Tip>();
        /// <summary>
        /// Keyed by the log's Text component; the value is the full text as it stood at the last
        /// Collect.
        /// </summary>
        readonly Dictionary<Text, string> logs = new Dictionary<Text, string>();

        // A new scene in this process: built, loaded, and its first frame run.
        public static Commands Start(string data, string timeurl)
        {
            Loop.Reset();
            // CreateDirectory does nothing if the folder exists, so restarting on the same save
            // folder keeps its files.
            System.IO.Directory.CreateDirectory(data);
            Application.persistentDataPath = data;
            Scene.Build(timeurl);
            Loop.Load();
            Commands game = new Commands();
            // Step collects after the frame, so the first frame's log lines and tips are already
            // in output when Program prints it before reading any command.
            game.Step(1);
            return game;
        }

        /// <summary>
        /// Reading clears the buffer, so each line is returned once.
        /// </summary>
        public string Output()
        {
            string text = output.ToString();
            output.Clear();
            return text;
        }

        public string Run(string line)
        {
            // Split(' ', 2) keeps everything after the first space as one piece, so "type box a b"
            // gives the verb "type" and rest "box a b", and the type case then splits that into
            // "box" and "a b".
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click":
                    if (!Click(rest)) output.AppendLine("没有找到：" + rest);
                    break;
                case "type":
                    string[] parts = rest.Split(' ', 2);
                    // Named ignores panel visibility, so text can be typed into a box on a hidden
                    // panel; the text is set directly, with no click or input event.
                    Text box = Named(parts[0])?.GetComponentInChildren<Text>();
                    if (box == null) output.AppendLine("没有找到：" + parts[0]);
                    else box.text = parts.Length > 1 ? parts[1] : "";
                    break;
                case "wait":
                    // Seconds become 0.02 s frames, rounded up: "wait 0.03" gives 1.5, so 2
                    // frames. The 1e-6 stops float error from adding a frame: "wait 1" gives 50
                    // frames, not 51.
                    Step((int)Math.Ceiling(float.Parse(rest, CultureInfo.InvariantCulture) / 0.02f - 1e-6));
                    // Returns at once, because Step has collected after each frame, so the Collect
                    // and two frames below are skipped.
                    return Output();
                case "show":
                    GameObject shown = Named(rest);
                    if (shown == null) output.AppendLine("没有找到：" + rest);
                    else foreach (Text t in shown.GetComponentsInChildren<Text>()) output.AppendLine(Plain(t.text));
                    break;
                case "":
                    break;
                default:
                    output.AppendLine("命令：click 标签 | type 名字 文字 | wait 秒数 | show 名字 | quit");
                    break;
            }
            // Catches lines a click or typed text wrote straight away, before any frame runs.
            Collect();
            // clickmanager reads the region before the click: a second frame prints the click's region line.
            Step(2);
            return Output();
        }

        // A button with that label, else a slot holding an item of that name, else an object of
        // that name; "#2" picks the second match.
        bool Click(string label)
        {
            int nth = 1;
            int hash = label.LastIndexOf('#');
            // The number is split off only after a non-empty label, so "Open#2" gives label "Open"
            // and nth 2, while a label starting with '#' is kept whole.
            if (hash > 0 && int.TryParse(label.Substring(hash + 1), out nth)) label = label.Substring(0, hash);
            GameObject[] shown = Loop.Objects.Where(Shown).ToArray();
            // A button matches on the tag-free text of its first Text, found on the object itself
            // or in its children.
            GameObject[] buttons = shown.Where(g => g.GetComponent<Button>() != null && Plain(g.GetComponentInChildren<Text>()?.text) == label).ToArray();
            // A slot matches through the item object in its first child; empty slots never match.
            GameObject[] slots = shown.Where(g => g.GetComponent<Slot>() != null && g.transform.childCount > 0 && Holds(g.transform.GetChild(0).gameObject) == label).ToArray();
            GameObject[] named = shown.Where(g => g.name == label).ToArray();
            // Buttons win over slots, and slots win over plain names. The "#n" count runs only
            // within the group chosen.
            GameObject[] found = buttons.Length > 0 ? buttons : slots.Length > 0 ? slots : named;
            if (found.Length < nth) return false;
            GameObject target = found[nth - 1];
            // The first component found picks the action: a Button is pressed, a pointer-down
            // handler gets the event, and a collider is clicked at the screen point the main
            // camera gives for its position.
            if (target.GetComponent<Button>() != null) Loop.Press(target.GetComponent<Button>());
            else if (target.GetComponent<IPointerDownHandler>() != null) Loop.PointerDown(target);
            else if (target.GetComponent<Collider>() != null) Loop.Click(Camera.main.WorldToScreenPoint(target.transform.position));
            else return false;
            return true;
        }

        static string Holds(GameObject item)
        {
            ItemUI itemUI = item.GetComponent<ItemUI>();
            SkilitemUI skill = item.GetComponent<SkilitemUI>();
            // The ItemUI's item name comes first, then the skill's; null if neither holds an item.
            return itemUI != null && itemUI.Item != null ? itemUI.Item.Name : skill != null && skill.Item != null ? skill.Item.Name : null;
        }

        // On screen: active, not parked under a map tile, not under a panel that lets clicks through.
        static bool Shown(GameObject g)
        {
            if (!g.activeInHierarchy) return false;
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                // The object itself may carry the map tag, so a tile can still be clicked by name;
                // anything below a tile is skipped.
                if (t != g.transform && t.gameObject.tag == "map") return false;
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                // Panel gives hidden panels a CanvasGroup with blocksRaycasts false, so their
                // contents are skipped here.
                if (group != null && !group.blocksRaycasts) return false;
            }
            return true;
        }

        /// <summary>
        /// Checks only activeInHierarchy, not Shown, so type and show reach objects that click
        /// skips.
        /// </summary>
        static GameObject Named(string name) => Loop.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Removes color, size, b and i tags, with or without a value:
        /// "&lt;color=#f00&gt;hit&lt;/color&gt;" becomes "hit". Null passes through.
        /// </summary>
        public static string Plain(string text) => text == null ? null : Regex.Replace(text, "</?(color|size|b|i)(=[^>]*)?>", "");

        void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Loop.Frame();
                // Collecting after every frame keeps each frame's additions, even when a later
                // frame rewrites the log.
                Collect();
            }
        }

        void Collect()
        {
            foreach (Text log in new[] { clickmanager.Instance.Whathappenshow, move.Instance.textshow })
            {
                // The first time a log is read, seen is "", so its whole text counts as new.
                string seen = logs.TryGetValue(log, out seen) ? seen : "", now = log.text;
                logs[log] = now;
                // If the log only grew, just the added tail is printed: seen "a\nb" and now
                // "a\nb\nc" prints "c". If it was cleared or rewritten, the whole text is printed
                // again.
                foreach (string line in (now.StartsWith(seen, StringComparison.Ordinal) ? now.Substring(seen.Length) : now).Split('\n'))
                {
                    if (line.Trim() != "") output.AppendLine(Plain(line));
                }
            }
            foreach (Transform t in InventoryManager.Instance.tipposition.transform)
            {
                Tip tip = t.GetComponent<Tip>();
                if (tip != null && tips.Add(tip)) output.AppendLine("提示：" + Plain(tip.tiptext.text));
            }
        }
    }
}
