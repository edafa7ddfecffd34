// The console of the DCS back-office stand-in (see BackOffice.cs): starts it with its data file and runs the
// commands typed on standard input until the program is stopped.
//   DcsBackOffice.exe [DATAFILE] [--port PORT] [--mom-port MOMPORT] [--version VERSION]
// DATAFILE defaults to day.xml beside the program, PORT to 8090 (on 127.0.0.1), MOMPORT (the message
// server's address) to the port after it; VERSION is the app version the update check at log-on is
// answered with.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace DcsBackOffice
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var port = BackOffice.DefaultPort;
			var dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "day.xml");
			string version = null;
			int? momPort = null;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
					case "--version": version = args[++i]; break;
					case "--mom-port": momPort = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
					default: dataFile = args[i]; break;
				}
			}
			using (var office = new BackOffice { LatestVersion = version })
			{
				office.Start(port, dataFile);
				office.StartMom(momPort ?? port + 1);
				office.Print(string.Format("DCS back office at {0} (licence server {1}), data file {2}",
					office.Url, BackOffice.LicensePath, dataFile));
				office.Print(string.Format("MOM server at {0} (service {1}, websocket ws{2}?session=KEY)", office.MomUrl, BackOffice.MomServicePath, office.MomUrl.Substring(4)));
				string line;
				while ((line = Console.ReadLine()) != null)
					office.Execute(line);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
