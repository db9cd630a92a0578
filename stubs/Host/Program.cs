// Stand-in for the web page that hosts the Silverlight plug-in: hands the app to the plug-in's
// stand-in, with standard input as the user's actions and standard output as the screen.
System.Windows.Plugin.Run(new SilverlightBalls.App(), System.Console.In, System.Console.Out);
