/*
 * Starts at the scene named by the first argument, or menu, then prints Host.run's answer to each
 * input line until end of input or quit.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.start(args.Length > 0 ? args[0] : "menu");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Host.run(line));
        }
    }
}
