using System;

/// <summary>
/// Starts a round (quick-fire with the argument quickfire) and plays it from typed commands, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scene scene = new Scene(args.Length > 0 && args[0] == "quickfire");
        Console.WriteLine(scene.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(scene.Command(line));
    }
}
