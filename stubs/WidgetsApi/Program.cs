// Runs the local replacement of the web APIs until it is stopped:
//   dotnet run --project stubs/WidgetsApi -- PORT DATA_FOLDER
using System;
using System.Threading;
using WidgetsApi;

using var server = new WidgetsApiServer(int.Parse(args[0]), args[1]);
Console.WriteLine($"Widgets API on http://127.0.0.1:{args[0]}/ serving {args[1]}");
Thread.Sleep(Timeout.Infinite);
