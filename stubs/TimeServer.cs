// Stand-in for the daily-bonus time server (www.beijing-time.org/time.asp). Start() serves, once
// per process, the machine clock on 127.0.0.1 at a free port, in the form AccessNetworkTime reads:
// "nyear=2026;nmonth=12;nday=13;nhrs=18;nmin=5;nsec=9;". Every request gets that answer.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer {

	private static string _url;

	// Returns the URL to ask, e.g. "http://127.0.0.1:41234/time.asp"; later calls return the same.
	public static string Start() {
		if(_url == null) {
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Thread thread = new Thread(() => Serve(listener));
			thread.IsBackground = true;
			thread.Name = "TimeServer";
			thread.Start();
			_url = "http://127.0.0.1:" + port + "/time.asp";
		}
		return _url;
	}

	private static string Body() {
		DateTime now = DateTime.Now;
		return string.Format(CultureInfo.InvariantCulture, "nyear={0};nmonth={1};nday={2};nhrs={3};nmin={4};nsec={5};",
			now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
	}

	private static void Serve(TcpListener listener) {
		while(true) {
			TcpClient client = listener.AcceptTcpClient();
			ThreadPool.QueueUserWorkItem(_ => Answer(client));
		}
	}

	private static void Answer(TcpClient client) {
		try {
			using(client) {
				client.ReceiveTimeout = 5000;
				NetworkStream stream = client.GetStream();
				// Reads the request up to the blank line after its headers; the request itself does not matter.
				StringBuilder request = new StringBuilder();
				byte[] buffer = new byte[1024];
				while(request.ToString().IndexOf("\r\n\r\n", StringComparison.Ordinal) < 0) {
					int n = stream.Read(buffer, 0, buffer.Length);
					if(n <= 0) {
						break;
					}
					request.Append(Encoding.ASCII.GetString(buffer, 0, n));
				}
				byte[] body = Encoding.ASCII.GetBytes(Body());
				string head = "HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
				byte[] headBytes = Encoding.ASCII.GetBytes(head);
				stream.Write(headBytes, 0, headBytes.Length);
				stream.Write(body, 0, body.Length);
			}
		} catch(Exception) {
			// A client that went away or timed out gets nothing.
		}
	}
}
