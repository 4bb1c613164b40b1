/*
 * Tests the "More apps" cross-promotion panel against a local PromoServer. Server finds a free
 * loopback port, points the promotion host at it through the WWW_HOSTS variable, writes the given
 * apps as a JSON file when there are any, and starts a server unless serve is false. Every test
 * calls Server before it builds its Play.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using StandIn;
using UnityEngine;
using Xunit;

public class CrossPromoTests
{
	private const string Container = "MoreApps/Container";

	/// <summary>
	/// Points the promotion host at a free loopback port and starts the replacement server there,
	/// with the given apps (the default data file when none); with serve false, nothing listens.
	/// </summary>
	private static PromoServer Server(string apps = null, bool serve = true)
	{
		// Binding port 0 lets the operating system choose a free port; the listener is stopped so
		// PromoServer can bind that port itself.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("WWW_HOSTS", "promo-service.example=" + address);
		// When apps is null no file is written, and the server gets null, meaning its default data
		// file. Otherwise the same temp path is overwritten on each call.
		string file = apps == null ? null : Path.Combine(Path.GetTempPath(), "CrossPromoTests.json");
		if (file != null)
		{
			// apps is a comma-joined list of JSON objects; an empty string gives {"apps": []}.
			File.WriteAllText(file, "{\"apps\": [" + apps + "]}");
		}
		// With serve false the result is null; callers then ignore it and keep only the
		// environment variable.
		return serve ? new PromoServer(address, file) : null;
	}

	/// <summary>
	/// A start of a player who has finished the tutorial, whose pause would hold the panel's wait.
	/// </summary>
	private static Play Returning(int useCrossPromo = 1)
	{
		Play play = Play.Returning(("UseCrossPromo", useCrossPromo));
		return play;
	}

	private static string App(string name)
	{
		// Builds one app object with the name inserted as given, without escaping.
		return "{\"promo_app_id\": \"9\", \"company_id\": \"1\", \"platform\": \"android\", \"name\": \"" + name
			+ "\", \"icon\": \"icons/racer.png\", \"url\": \"market://" + name + "\"}";
	}

	[Fact]
	public void PanelShowsOneButtonPerAppAndAClickOpensItsDeeplink()
	{
		using (Server())
		using (Play play = Returning())
		{
			string log = play.Run("wait 1.5", "show MoreApps");
			Assert.Contains("64x64", log);
			Assert.Contains("48x48", log);
			Assert.Contains("LineMoreApps \"More apps\"", log);
			Assert.Contains("\"Example Racer\"", log);
			Assert.Contains("\"Example Puzzle\"", log);
			// Three children: one fixed child, which is all that remains when the server is down,
			// plus one button per app in the default data.
			Assert.Equal(3, Host.Find(Container).transform.childCount);

			log = play.Run("tap " + Container + "/CrossPromoItemButton(Clone)");
			Assert.Contains("market://details?id=com.example.racer", log);
			Assert.Contains("cross promo click icon", log);

			// Switching the panel off and on again must not add buttons a second time: the count
			// stays 3.
			GameObject panel = Host.Find("MoreApps");
			panel.SetActive(false);
			panel.SetActive(true);
			play.Run("wait 1.5");
			Assert.Equal(3, Host.Find(Container).transform.childCount);
		}
	}

	[Fact]
	public void RepeatedAppNameAddsNoButton()
	{
		using (Server(App("Racer") + "," + App("RACER")))
		using (Play play = Returning())
		{
			play.Run("wait 1.5");
			// "Racer" and "RACER" give one button, so names are compared without case; 2 is the
			// fixed child plus that button.
			Assert.Equal(2, Host.Find(Container).transform.childCount);
		}
	}

	[Fact]
	public void EmptyListHidesThePanel()
	{
		using (Server(""))
		using (Play play = Returning())
		{
			play.Run("wait 1.5");
			Assert.Null(Host.Find("MoreApps"));
		}
	}

	[Fact]
	public void PanelSwitchedOffFetchesNothing()
	{
		Server(serve: false);
		using (Play play = Returning(0))
		{
			string log = play.Run("wait 1.5");
			Assert.Null(Host.Find("MoreApps"));
			Assert.DoesNotContain("Error", log);
		}
	}

	[Fact]
	public void ServerDownLogsTheErrorAndAddsNoButton()
	{
		Server(serve: false);
		using (Play play = Returning())
		{
			string log = play.Run("wait 1.5");
			Assert.Contains("Error: ", log);
			Assert.Equal(1, Host.Find(Container).transform.childCount);
		}
	}
}
