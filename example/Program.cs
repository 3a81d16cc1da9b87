// The program's start: a phone running the game, played by the lines typed on standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string said = Host.Do(line);
            if (said != "") Console.WriteLine(said);
        }
    }
}
