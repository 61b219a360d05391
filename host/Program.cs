using System;
using System.Globalization;

// Plays the Unity player's part: loads "Menu", then runs frames on the commands read from
// standard input, one a line. See README.md.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Commands.StartGame();
Commands commands = new Commands(Console.Out);
Console.WriteLine("The game is on its main menu. Commands: click NAME, aim NAME, pointer X Y, hold SECONDS, wait SECONDS, show, quit.");
string line;
while (!commands.Done && (line = Console.ReadLine()) != null)
    commands.Run(line);
