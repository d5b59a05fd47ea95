// Stand-in for the game's PHP server (gamehost.example/gamifiedBcn/*.php), which can't be had
// here. The game reaches it through http_proxy (or HttpClient.DefaultProxy). It keeps what it is
// sent in memory and prints one line per request:
//   checkmail.php             the e-mails given to it, each followed by ';'
//   addplayer.php, addscore.php  keep the player's name and score, by id_player
//   display.php               "name,score;" per player, highest score first
//   other add*.php, update*.php  recorded, 200
//   anything else             404
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Server {

	public class GameServer {
		private readonly HttpListener listener = new HttpListener();
		private readonly string[] mails;
		private readonly Dictionary<string, (string name, int score)> players = new Dictionary<string, (string, int)>();

		// Every request taken: the script's name and its fields.
		public List<(string script, NameValueCollection fields)> Requests { get; } = new List<(string, NameValueCollection)>();
		public Action<string> Log { get; set; } = Console.WriteLine;

		public GameServer(int port, params string[] mails) {
			this.mails = mails;
			listener.Prefixes.Add("http://*:" + port + "/");
		}

		public void Start() {
			listener.Start();
			new Thread(serve) { IsBackground = true }.Start();
		}

		public void Stop() {
			listener.Close();
		}

		private void serve() {
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return;
				}
				string script = context.Request.Url.AbsolutePath.Split('/').Last();
				NameValueCollection fields = HttpUtility.ParseQueryString(context.Request.Url.Query);
				int status = 200;
				string answer = "";
				lock (Requests) {
					Requests.Add((script, fields));
					if (script == "checkmail.php") {
						answer = string.Concat(mails.Select(m => m + ";"));
					} else if (script == "addplayer.php" || script == "addscore.php") {
						players[fields["id_player"]] = (fields["name"], int.Parse(fields["score"]));
					} else if (script == "display.php") {
						answer = string.Concat(players.Values.OrderByDescending(p => p.score).Select(p => p.name + "," + p.score + ";"));
					} else if (!(script.StartsWith("add") || script.StartsWith("update")) || !script.EndsWith(".php")) {
						status = 404;
					}
				}
				Log(status + " " + script + " " + string.Join(" ", fields.AllKeys.Select(k => k + "=" + fields[k])));
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		// dotnet run --project stubs/Server -- PORT MAIL...
		public static void Main(string[] args) {
			GameServer server = new GameServer(int.Parse(args[0]), args.Skip(1).ToArray());
			server.Start();
			Console.WriteLine("Servidor del joc (stand-in) a http://*:" + args[0] + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
