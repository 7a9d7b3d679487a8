// Stand-in for the phone: the app's start command. It boots the app, prints its screen and reads
// commands (tap N, type N text, tab N, back, rotate, show, quit) from standard input.
using BriraRio.Device;

var phone = Phone.Boot();
Console.WriteLine(phone.Run("show"));
Console.WriteLine(Phone.Help);
while (Console.ReadLine() is { } line && line.Trim() != "quit")
    Console.WriteLine(phone.Run(line));
