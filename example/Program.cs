using System;
using System.Linq;
using WindowsWidgets.Standard.Core;

// Does the host's part: starts the app and prints what the main window would show.
var app = new WidgetApp();
app.Start();

var main = app.MainViewModel;
Console.WriteLine("Pages: " + string.Join(", ", main.NavigationBrowserItems.Select(item => item.Tag)));
