using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The player's commands as calls (Program and the tests use them): frames, taps on visible buttons and
    /// toggles, swipes and long presses with the mouse as ControlManager reads it, key presses, and a text
    /// picture of what the screens show.
    /// </summary>
    public static class Commands
    {
        public const float FrameSeconds = 1f / 60f;

        static readonly Vector3 ScreenCenter = new Vector3(540f, 960f, 0f);
        static bool mouseHeld;
        static Vector3 mousePosition = ScreenCenter;

        /// <summary>Runs n frames of 1/60 s; a held mouse (hold) stays held.</summary>
        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Input.SetNextFrame(mouseHeld, mousePosition);
                EngineLoop.Frame(FrameSeconds);
            }
        }

        /// <summary>
        /// Presses a visible, interactable button (or flips a visible toggle) found by its GameObject name or its
        /// label's text, then runs a frame. False if there is none.
        /// </summary>
        public static bool Tap(string name)
        {
            Button button = VisibleButtons().FirstOrDefault(b => b.gameObject.name == name)
                ?? VisibleButtons().FirstOrDefault(b => Labels(b.gameObject).Contains(name));
            if (button != null)
            {
                button.onClick.Invoke();
                Frames(1);
                return true;
            }
            Toggle toggle = VisibleToggles().FirstOrDefault(t => t.gameObject.name == name)
                ?? VisibleToggles().FirstOrDefault(t => Labels(t.transform.parent != null ? t.transform.parent.gameObject : t.gameObject).Contains(name));
            if (toggle != null)
            {
                toggle.isOn = !toggle.isOn;
                Frames(1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A swipe: pressed at the centre for a frame, moved 200 px over two frames, released, then a few frames.
        /// During a hold, left and right move the held finger 200 px over two frames and keep it down.
        /// </summary>
        public static bool Swipe(string direction)
        {
            Vector3 step;
            switch (direction)
            {
                case "left": step = new Vector3(-100f, 0f, 0f); break;
                case "right": step = new Vector3(100f, 0f, 0f); break;
                case "up": step = new Vector3(0f, 100f, 0f); break;
                case "down": step = new Vector3(0f, -100f, 0f); break;
                default: return false;
            }
            if (mouseHeld && step.y == 0f)
            {
                mousePosition += step;
                Frames(1);
                mousePosition += step;
                Frames(1);
                return true;
            }
            mouseHeld = true;
            mousePosition = ScreenCenter;
            Frames(1);
            mousePosition = ScreenCenter + step;
            Frames(1);
            mousePosition = ScreenCenter + step * 2f;
            Frames(1);
            mouseHeld = false;
            Frames(3);
            mousePosition = ScreenCenter;
            return true;
        }

        /// <summary>Presses and keeps holding, for longer than touchControls.longPressTime (until Release).</summary>
        public static void Hold()
        {
            mouseHeld = true;
            mousePosition = ScreenCenter;
            Frames((int)System.Math.Ceiling(Singleton<GameVariables>.Instance.touchControls.longPressTime / FrameSeconds) + 3);
        }

        public static void Release()
        {
            mouseHeld = false;
            Frames(2);
        }

        /// <summary>A key pressed for one frame, then one more frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.SetNextFrame(mouseHeld, mousePosition, new KeyCode[] { key });
            EngineLoop.Frame(FrameSeconds);
            Frames(1);
        }

        /// <summary>Forgets a held mouse (a new boot).</summary>
        public static void ResetInput()
        {
            mouseHeld = false;
            mousePosition = ScreenCenter;
        }

        public static IEnumerable<Button> VisibleButtons()
        {
            // Front-most screen first, as a finger on the screen meets it first.
            return Object.FindObjectsOfType<Button>().Where(b => Shown(b.gameObject) && b.enabled && b.interactable)
                .OrderByDescending(b => b.GetComponentInParent<Canvas>() != null ? b.GetComponentInParent<Canvas>().sortingOrder : 0);
        }

        public static IEnumerable<Toggle> VisibleToggles()
        {
            return Object.FindObjectsOfType<Toggle>().Where(t => Shown(t.gameObject) && t.enabled && t.interactable);
        }

        // What a finger can see: active, and under no zero scale and no canvas group faded to zero.
        static bool Shown(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (t.localScale.x == 0f || t.localScale.y == 0f || (group != null && group.alpha == 0f))
                {
                    return false;
                }
            }
            return go.activeInHierarchy;
        }

        // The texts under an object, without rich-text tags.
        static List<string> Labels(GameObject go)
        {
            return go.GetComponentsInChildren<Text>().Select(t => Plain(t.text)).Where(s => s.Length > 0).ToList();
        }

        static string Plain(string text)
        {
            return text == null ? "" : Regex.Replace(text, "<[^>]*>", "").Trim();
        }

        /// <summary>The visible screens (front last) with their texts, buttons and toggles; the HUD; the player.</summary>
        public static string Screen()
        {
            StringBuilder output = new StringBuilder();
            output.AppendLine(string.Format(CultureInfo.InvariantCulture, "-- t={0:0.00}s timeScale={1:0.##}", Time.realtimeSinceStartup, Time.timeScale));
            foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>().Where(c => Shown(c.gameObject)).OrderBy(c => c.sortingOrder))
            {
                GameObject screen = canvas.gameObject;
                output.AppendLine("[" + screen.name + "]");
                foreach (Text text in screen.GetComponentsInChildren<Text>().Where(t => Shown(t.gameObject)))
                {
                    if (Plain(text.text).Length > 0 && text.GetComponentInParent<Button>() == null)
                    {
                        output.AppendLine("  " + text.gameObject.name + ": " + Plain(text.text).Replace("\n", " | "));
                    }
                }
                foreach (Button button in screen.GetComponentsInChildren<Button>().Where(b => Shown(b.gameObject)))
                {
                    string label = string.Join(" ", Labels(button.gameObject));
                    output.AppendLine("  (" + button.gameObject.name + ")" + (label.Length > 0 ? " " + label : "") + (button.interactable ? "" : " [disabled]"));
                }
                foreach (Toggle toggle in screen.GetComponentsInChildren<Toggle>().Where(t => Shown(t.gameObject)))
                {
                    string label = string.Join(" ", Labels(toggle.transform.parent != null ? toggle.transform.parent.gameObject : toggle.gameObject));
                    output.AppendLine("  [" + (toggle.isOn ? "x" : " ") + "] " + toggle.gameObject.name + (label.Length > 0 ? " " + label : ""));
                }
            }
            UIController hud = Object.FindObjectOfType<UIController>();
            if (hud != null)
            {
                output.AppendLine(string.Format("HUD: points {0}, coins {1}, gems {2}", Plain(hud.pointsText.text), Plain(hud.coinsText.text), Plain(hud.gemsText.text))
                    + (Shown(hud.comboText.gameObject) && Plain(hud.comboText.text).Length > 0 ? ", combo " + Plain(hud.comboText.text) : ""));
            }
            PlayerController player = Object.FindObjectOfType<PlayerController>();
            if (player != null)
            {
                Vector3 p = player.transform.position;
                output.AppendLine(string.Format(CultureInfo.InvariantCulture, "player: lane {0}, position ({1:0.00}, {2:0.00}, {3:0.00}), playing {4}, saw mode {5}, super saw {6}",
                    player.GetCurrentLane(), p.x, p.y, p.z, player.IsPlaying, player.sawModeActive, player.superSawModeActive));
            }
            return output.ToString();
        }
    }
}
