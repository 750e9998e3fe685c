// The start: Unity's part. It loads scene 0 and runs frames from lines typed as
// FRAMES [KEY...] [X,Y] [BUTTON]: the keys are held for FRAMES frames of 0.02 s with the mouse at
// screen pixel X,Y; a button word clicks that button first. After each line it prints the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        Host.Load(0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || !int.TryParse(words[0], out int frames))
            {
                Console.WriteLine("FRAMES [KEY...] [X,Y] [BUTTON]");
                continue;
            }
            List<KeyCode> keys = new List<KeyCode>();
            foreach (string word in words.Skip(1))
            {
                string[] xy = word.Split(',');
                if (xy.Length == 2)
                {
                    Host.Mouse(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                }
                else if (Enum.TryParse(word, out KeyCode key) && char.IsLetter(word[0]))
                {
                    keys.Add(key);
                }
                else
                {
                    Click(word);
                }
            }
            Host.Hold(keys.ToArray());
            for (int i = 0; i < frames && !quit; i++)
            {
                Host.Frame();
            }
            Print();
        }
    }

    static void Click(string name)
    {
        Button button = Host.Objects.Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == name);
        if (button == null)
        {
            Console.WriteLine("no button " + name);
            return;
        }
        button.onClick();
    }

    static void Print()
    {
        Console.WriteLine($"t={Time.time:0.00} scene {Host.Scene}");
        foreach (GameObject g in Host.Objects)
        {
            string shown = g.GetComponent<Text>() is Text text ? $" \"{text.text}\"" : g.GetComponent<Slider>() is Slider slider ? $" {slider.value:0.##}" : "";
            Camera camera = g.GetComponent<Camera>();
            Console.WriteLine($"  {g.name} {(Vector2)g.transform.position}{shown}{(camera ? " " + camera.backgroundColor : "")}");
        }
    }
}
