// Starts the game under the stand-in engine and plays the commands on standard input, one a line.
Host.Start(args);
string line;

while ((line = System.Console.ReadLine()) != null) {
    Host.Command(line);
}
