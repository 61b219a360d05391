/*
 * Turns typed lines into pointer moves, presses and frame steps on the player, and prints what the
 * screen shows. Run splits one line and dispatches it. Every action ends in Frames, which advances
 * the player by a fixed Step per frame and sets Done if the game quits. pointerX and pointerY keep
 * the last position in screen fractions, so hold presses where the pointer already is. StartGame
 * must run first, because it registers and loads the scenes that the commands act on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The typed commands of the host: the pointer on named buttons and objects, and the frames
/// between them, at a fixed step.
/// </summary>
public class Commands
{
    /// <summary>
    /// Seconds per frame, so wait 1 runs MathF.Round(1 / Step) = 30 frames.
    /// </summary>
    public const float Step = 1f / 30f;
    readonly TextWriter output;
    /// <summary>
    /// Last pointer position in fractions from the top left. It starts at the centre, and only
    /// Point changes it.
    /// </summary>
    float pointerX = 0.5f, pointerY = 0.5f;
    public bool Done { get; private set; }

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Registers the scenes, loads "Menu" and runs its first frames.</summary>
    public static void StartGame()
    {
        Scenes.Register();
        Player.LoadScene("Menu");
        Player.Frame(Step);
        Player.Frame(Step);
    }

    public void Run(string line)
    {
        // A null separator splits on any white space and empty entries are dropped, so a blank
        // line yields no words and returns.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string command = words[0].ToLowerInvariant();
        float a = 0f, b = 0f;
        // True only when the second word parses as a non-negative invariant-culture float. "1,5"
        // fails, so hold and wait fall through to the usage message.
        bool number = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a) && a >= 0f;
        if (command == "click" && words.Length == 2)
            Click(words[1]);
        else if (command == "aim" && words.Length == 2)
            Aim(words[1]);
        else if (command == "pointer" && words.Length == 3 && number && a <= 1f
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out b) && b >= 0f && b <= 1f)
        {
            Point(a, b, false, 1);
            output.WriteLine($"pointer at {a:0.00} {b:0.00}");
        }
        else if (command == "hold" && words.Length == 2 && number)
        {
            // Presses for at least one frame: hold 0.01 gives Round(0.3) = 0, which is raised to
            // 1. It then releases for one frame.
            Point(pointerX, pointerY, true, Math.Max(1, (int)MathF.Round(a / Step)));
            Point(pointerX, pointerY, false, 1);
            output.WriteLine($"held {a:0.##} s");
        }
        else if (command == "wait" && words.Length == 2 && number)
            Frames((int)MathF.Round(a / Step));
        else if (command == "show" && words.Length == 1)
            Show();
        else if (command == "quit" && words.Length == 1)
            Done = true;
        else
            output.WriteLine("not understood: " + line.Trim() + " (click NAME, aim NAME, pointer X Y, hold SECONDS, wait SECONDS, show, quit)");
    }

    void Frames(int count)
    {
        // Checks Done on every frame, so the remaining frames are skipped once the game quits.
        for (int i = 0; i < count && !Done; i++)
        {
            Player.Frame(Step);
            if (Player.Quitting)
            {
                output.WriteLine("the game quit");
                Done = true;
            }
        }
    }

    // x and y are fractions of the screen from the top left; the player's pointer is in pixels
    // from the bottom left.
    void Point(float x, float y, bool down, int frames)
    {
        pointerX = x;
        pointerY = y;
        // Flips y: y = 0.25 on an 800-pixel-high screen gives (1 - 0.25) * 800 = 600 pixels from
        // the bottom.
        Player.SetPointer(x * Screen.width, (1f - y) * Screen.height, down);
        Frames(frames);
    }

    /// <summary>
    /// Labels built with Clickable false never match click and are never listed by show.
    /// </summary>
    static Button[] OpenButtons() =>
        Player.FindAll<Button>().Where(b => b.Visible && b.Clickable).ToArray();

    /// <summary>Moves onto the button, presses and lets go, as a mouse does.</summary>
    void Click(string name)
    {
        // If several open buttons share the name, the last one found is used.
        Button button = OpenButtons().LastOrDefault(b => b.gameObject.name == name);
        if (button == null)
        {
            output.WriteLine("no button " + name + " on the screen");
            return;
        }
        // The centre in screen fractions. With Origin.x 0, x 0.4 and width 0.2, this gives 0.4 +
        // 0.5 * 0.2 = 0.5.
        float x = button.transform.position.x + (0.5f - button.Origin.x) * button.transform.localScale.x;
        float y = button.transform.position.y + (0.5f - button.Origin.y) * button.transform.localScale.y;
        // The pointer moves for one frame, presses for one frame, then rests released for three
        // frames before the result is printed.
        Point(x, y, false, 1);
        Point(x, y, true, 1);
        Point(x, y, false, 3);
        output.WriteLine("clicked " + name);
    }

    void Aim(string name)
    {
        GameObject target = GameObject.Find(name);
        Camera camera = Player.FindAll<Camera>().FirstOrDefault();
        // With no camera or no object, p stays zero, and its z of 0 fails the next check.
        Vector3 p = camera == null || target == null ? Vector3.zero : camera.WorldToScreenPoint(target.transform.position);
        // A z at or below zero puts the point behind the camera.
        if (p.z <= 0f || p.x < 0f || p.x > Screen.width || p.y < 0f || p.y > Screen.height)
        {
            output.WriteLine("no object " + name + " in view");
            return;
        }
        // Converts back to fractions from the top left, as Point expects.
        Point(p.x / Screen.width, 1f - p.y / Screen.height, false, 1);
        output.WriteLine($"pointer at {pointerX:0.00} {pointerY:0.00}, on {name}");
    }

    /// <summary>Prints the last frame's draws, back to front, in fractions of the screen; text
    /// shadows are left out.</summary>
    void Show()
    {
        output.WriteLine("screen " + Player.Scene);
        foreach (Player.Draw d in Player.Draws.OrderByDescending(d => d.depth))
        {
            // Skips black text with alpha 0.7 or less.
            if (d.text != null && d.color.r == 0f && d.color.g == 0f && d.color.b == 0f && d.color.a <= 0.7f)
                continue;
            string what = d.text != null ? "text \"" + d.text + "\"" : "image " + d.texture;
            output.WriteLine(FormattableString.Invariant($"  {what} at {d.rect.x / Screen.width:0.00},{d.rect.y / Screen.height:0.00} size {d.rect.width / Screen.width:0.00}x{d.rect.height / Screen.height:0.00}"));
        }
        output.WriteLine("buttons: " + string.Join(" ", OpenButtons().Select(b => b.InActive ? b.gameObject.name + "(locked)" : b.gameObject.name)));
        output.WriteLine("sounds: " + string.Join(" ", Player.Sounds));
        // Clearing means each show lists only the sounds played since the previous show.
        Player.Sounds.Clear();
    }
}
