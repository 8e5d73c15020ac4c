// Stand-in for the phone: starts the app (its [Application] class and MainLauncher activity) on the
// Android stand-in, then reads one command a line and prints the screen after each.
// DEVICE_DATA names the data folder (preferences, push registration, Facebook stand-in).
using System;
using System.Reflection;
using StandIn;

var data = Environment.GetEnvironmentVariable("DEVICE_DATA") ?? "device-data";
Console.WriteLine(Device.Start(Assembly.Load("InfosRadarsAndroid"), data));
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim().Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    Console.WriteLine(Device.Run(line));
}
