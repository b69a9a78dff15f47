using System;

// The start: builds the scene and plays it from commands, one a line (see README).
int level = args.Length == 2 && args[0] == "--level" ? int.Parse(args[1]) : 0;
var session = new Session(level);
Console.WriteLine(session.Status());
while (true) {
    if (!Console.IsInputRedirected) Console.Write("> ");
    string line = Console.ReadLine();
    if (line == null) break;
    if (line.Trim().Length > 0) Console.WriteLine(session.Do(line.Trim()));
}
