using System;
using System.IO;
using StandIn;

/// <summary>
/// Starts the game: builds its scene, then plays it by the commands read from standard input, or
/// from the file given as the argument, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		Host host = new Host(Console.Out);
		// PROMO_SERVER (host:port) asks for the promotion server's replacement there.
		string promoServer = Environment.GetEnvironmentVariable("PROMO_SERVER");
		if (!string.IsNullOrEmpty(promoServer))
		{
			new PromoServer(promoServer);
		}
		Engine.SceneLoader = GameScene.Build;
		Engine.LoadScene(GameScene.Build);
		bool echo = args.Length > 0 || Console.IsInputRedirected;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (echo)
			{
				Console.WriteLine("> " + line);
			}
			if (!host.Run(line))
			{
				return;
			}
		}
		host.Run("quit");
	}
}
