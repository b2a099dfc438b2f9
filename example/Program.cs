// The example: starts the game at its main menu and plays the commands read from standard input,
// one a line, until quit or the end of the input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("menumain");
        string line;
        // Stops on the word quit (spaces around it ignored), at the end of the input, or once a
        // script has called Application.Quit during an earlier command.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // GameObject.Find looks only at active objects, so a missing or inactive name leaves
            // target null.
            GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
            // A blank line splits into no words and switches on the empty string, which ends in
            // default.
            switch (words.Length == 0 ? "" : words[0])
            {
                case "joystick":
                    Engine.Joysticks.Add(words[1]);
                    break;
                case "axis":
                    // The invariant culture keeps '.' as the decimal point on any locale, e.g.
                    // axis Horizontal 0.5.
                    Engine.Axis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "button":
                    Engine.Button(words[1]);
                    break;
                case "key":
                    Engine.Key(Enum.Parse<KeyCode>(words[1], true));
                    break;
                case "mouse":
                    Engine.Mouse = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                    break;
                case "frames":
                    Engine.Frames(int.Parse(words[1]));
                    break;
                // With no object found, the guard fails and the command falls to default as not
                // understood.
                case "click" when target != null:
                    Engine.Click(target.GetComponent<Button>());
                    break;
                case "show" when target != null:
                    Button button = target.GetComponent<Button>();
                    Text text = target.GetComponentInChildren<Text>();
                    // enabled is printed only for a Button, and text only when the object or a
                    // child has a Text.
                    Console.WriteLine($"{target.name} active {target.activeInHierarchy} position {target.transform.position}"
                        + (button != null ? $" enabled {button.enabled}" : "") + (text != null ? $" text \"{text.text}\"" : ""));
                    break;
                default:
                    Console.Error.WriteLine("not understood: " + line);
                    break;
            }
        }
    }
}
