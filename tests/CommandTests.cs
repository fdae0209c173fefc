/*
 * Each test points ConfigManager at a server address and sends a minimal Command subclass. Because
 * the request is asynchronous, it then pumps EngineHost frames until Completed fires, and checks
 * result, exception, response and allOK. The constructor resets the host and adds a GLApplication
 * object, which the command needs to run, and Dispose resets again. xUnit builds a new instance
 * for each test, so every test starts clean.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Command's error paths: nothing answers, an HTTP error, a reply that is not JSON.
public class CommandTests : IDisposable
{
	/// <summary>
	/// Whatever path is passed becomes the request. The reply is always parsed as a version-code
	/// response, so only the transport and parse paths vary.
	/// </summary>
	class ProbeCommand : Command
	{
		readonly string m_strPath;
		public ProbeCommand(string strPath) : base("probe") { m_strPath = strPath; }
		public override Response CreateResponse() { return new FTAuthVersionCodeResponse(); }
		protected override string MakeRequestXml() { return m_strPath; }
	}

	public CommandTests()
	{
		EngineHost.Reset();
		new GameObject("App").AddComponent<GLApplication>();
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}

	/// <summary>
	/// Binding to port 0 lets the system pick a free port, which is then released. Nothing listens
	/// there afterwards, which gives a server that is down.
	/// </summary>
	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return nPort;
	}

	/// <summary>
	/// running must be true straight after Send and false after completion. RunUntil gives up after
	/// 10 seconds, which fails the assert instead of hanging.
	/// </summary>
	static Command Send(string strAddress, string strPath)
	{
		Singleton<ConfigManager>.Instance.strServerAddress = strAddress;
		ProbeCommand command = new ProbeCommand(strPath);
		bool bCompleted = false;
		command.Completed += (sender, e) => bCompleted = true;
		command.Send();
		Assert.True(command.running);
		Assert.True(EngineHost.RunUntil(() => bCompleted, 10f));
		Assert.False(command.running);
		return command;
	}

	[Fact]
	public void AnAnswerIsRead()
	{
		// The second argument is the version the server reports; it comes back as strVersion.
		GameServer.Server server = new GameServer.Server(0, "1.250");
		server.Start();
		Command command = Send(server.BaseUrl, "ft_authentication/version_code/");
		server.Stop();
		Assert.True(command.allOK);
		Assert.Equal("1.250", ((FTAuthVersionCodeResponse)command.response).strVersion);
	}

	[Fact]
	public void AServerThatIsDownFailsTheCommand()
	{
		Command command = Send("http://127.0.0.1:" + FreePort() + "/index.php/", "ft_authentication/version_code/");
		Assert.Equal(Command.kResult_Error, command.result);
		Assert.NotNull(command.exception);
		Assert.Null(command.response);
		Assert.False(command.allOK);
	}

	[Fact]
	public void AnHttpErrorFailsTheCommandWithItsStatus()
	{
		GameServer.Server server = new GameServer.Server(0, "1.000");
		server.Start();
		// An unknown path gets a 404 from the test server, and the exception message is its reason
		// phrase.
		Command command = Send(server.BaseUrl, "no_such/command/");
		server.Stop();
		Assert.Equal(Command.kResult_Error, command.result);
		Assert.Equal("Not Found", command.exception.Message);
		Assert.False(command.allOK);
	}

	[Fact]
	public void AReplyThatIsNotJsonFailsTheCommand()
	{
		int nPort = FreePort();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
		listener.Start();
		// It answers exactly one request with HTML. GetContext blocks until the command connects,
		// and the LitJson parser then rejects the body.
		Task.Run(() =>
		{
			HttpListenerContext context = listener.GetContext();
			byte[] body = Encoding.UTF8.GetBytes("<html>busy</html>");
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		});
		Command command = Send("http://127.0.0.1:" + nPort + "/index.php/", "ft_authentication/version_code/");
		listener.Stop();
		Assert.Equal(Command.kResult_Error, command.result);
		Assert.IsType<LitJson.JsonException>(command.exception);
		Assert.False(command.allOK);
	}
}
