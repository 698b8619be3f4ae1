extern alias server;
using System;
using UnityEngine;
using Xunit;

// Requests through the client's NetManager to the game server stand-in, started in this process.
public class NetTests
{
	static server::GameServer s_server;
	static server::State s_state;

	public static void StartServer()
	{
		if (s_server != null)
			return;
		server::Settings settings = server::Settings.Load(new string[0]);
		server::Tables tables = server::Tables.Load(settings.tablesDir);
		server::GameData data = new server::GameData(tables, settings.limits, new System.Random(1));
		server::State state = new server::State();
		state.battleKind = settings.battleKind;
		state.battleEnd = DateTime.Now.Date.AddDays(7);
		s_server = new server::GameServer(settings, state, data);
		s_state = state;
		try {
			s_server.Start();
			new server::DownloadServer(settings, tables).Start();
		} catch (System.Net.Sockets.SocketException) {
			// A stand-in already runs on this machine: the client talks to that one.
		}
	}

	// Sets the account's stamina clock back, as if that many seconds had passed since its last point.
	public static void PassStaminaTime(long uid, int seconds)
	{
		s_state.ByUid(uid).staminaTick -= TimeSpan.FromSeconds(seconds);
	}

	// Sends one request and runs frames until its answer is handled.
	public static int Send(eReq req, params object[] param)
	{
		int result = int.MinValue;
		NetManager.Instance.Send(req, r => result = r, param);
		for (int i = 0; i < 600 && result == int.MinValue; i++) {
			EngineHost.Step(0.02f);
			System.Threading.Thread.Sleep(5);
		}
		return result;
	}

	static void NewClient()
	{
		StartServer();
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		SelectorData.MyData = new MyInstanceData();
	}

	[Fact]
	public void StartLoginEncryptedThenLoginByUuidFillsTheAccount()
	{
		NewClient();
		Assert.True(SelectorData.GD.packetEncrypt);
		SelectorData.MyData.LoadFirstData();
		SelectorData.MyData.NickName = "Tester";
		Assert.Equal(0, Send(eReq.StartLogin));
		long uid = SelectorData.MyData.UID;
		Assert.True(uid > 0);
		Assert.Equal("Tester", SelectorData.MyData.NickName);
		Assert.False(string.IsNullOrEmpty(SelectorData.MyData.LoginKey));

		string uuid = SelectorData.MyData.firstData.UUID;
		SelectorData.MyData = new MyInstanceData();
		SelectorData.MyData.UUID = uuid;
		Assert.Equal(0, Send(eReq.Login, new object[0]));
		Assert.Equal(uid, SelectorData.MyData.UID);
		Assert.Equal("Tester", SelectorData.MyData.NickName);
	}

	[Fact]
	public void LoginWithAnUnknownIdIsRefused()
	{
		NewClient();
		int result = Send(eReq.Login, "nobody", "secret");
		Assert.True(result == -21 || result == -22, "result " + result);
		Assert.True(SelectorData.MyData.UID <= 0);
	}
}
