// Starts the game at its main menu and reads host commands, one a line, from standard input or a file.
using System;
using System.IO;
using Example;

// Parses the --seed, --host, --join and --side flags and an optional command-file path. It exits
// with a usage line and code 1 on an unknown pair or side. Otherwise it prints game.Show() and
// then each game.Run reply, line by line, until input ends or the game reports Quit.
int? seed = null;
string host = "JackB", join = "JackB", side = "host", file = null;
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--seed": seed = int.Parse(args[++i]); break;
        case "--host": host = args[++i]; break;
        case "--join": join = args[++i]; break;
        case "--side": side = args[++i]; break;
        // Any argument that is not a flag becomes the command file, and a later one replaces an
        // earlier one.
        default: file = args[i]; break;
    }
}
if (!Scenes.Pairs.ContainsKey(host) || !Scenes.Pairs.ContainsKey(join) || (side != "host" && side != "join"))
{
    Console.WriteLine($"usage: example [--seed N] [--host PAIR] [--join PAIR] [--side host|join] [file]; pairs: {string.Join(", ", Scenes.Pairs.Keys)}");
    return 1;
}
Game game = new Game(seed, host, join, side);
Console.Write(game.Show());
TextReader input = file == null ? Console.In : new StreamReader(file);
string line;
while (!game.Quit && (line = input.ReadLine()) != null)
{
    Console.Write(game.Run(line));
    if (game.Quit) Console.WriteLine("(the game quit)");
}
return 0;
