// The start: does the engine's part for the game's scripts. Reads one command a line from
// standard input, runs a frame after each and prints the screen; ends at the end of input or when
// the game quits.
using System;

Player.Begin();
Console.Write(Player.Show());
string line;
while (!Player.quit && (line = Console.ReadLine()) != null)
{
    string error = Player.Do(line);
    if (error != null)
        Console.WriteLine(error);
    if (!Player.quit)
        Console.Write(Player.Show());
}
