// Example host playing Unity's part: starts a scene, reads actions from stdin, prints the screen after each.
using System;

public static class Program
{
    public static void Main(string[] a)
    {
        int w = 1024, h = 768, i = 0;
        if (a.Length > 1 && a[0] == "--screen")
        {
            var s = a[1].Split('x');
            w = int.Parse(s[0]); h = int.Parse(s[1]); i = 2;
        }
        Console.WriteLine(Host.Open(a.Length > i ? a[i] : "MainMenu", w, h));
        string l;
        while ((l = Console.ReadLine()) != null)
            if (l.Trim() != "") Console.WriteLine("\n> " + l.Trim() + "\n" + Host.Do(l));
    }
}
