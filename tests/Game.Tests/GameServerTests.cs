using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GameServerTests
{
    [Fact]
    public void LoginFillsUserDataAndASaleIsSeenInTheNextGetAll()
    {
        Game.Tests.TestData.NewStart("GameServerTests");
        Game.Tests.TestData.StartServer();
        // No scene runs before this login, so the address comes straight from the configuration.
        WebApiManager.WEBAPI_URL = Configure.Get("Url.WebApi");
        // The login here runs with a SceneChanger present, as it would under a loaded scene.
        new GameObject("SceneChanger").AddComponent<SceneChanger>();

        var loggedIn = false;
        MonoAutoSingleton<WebApiManager>.Instance.Login(() => loggedIn = true);
        Assert.True(EngineLoop.RunUntil(() => loggedIn, 3000));

        var user = RenriRia.CS.Singleton<UserData>.Instance;
        Assert.True(user.IsReady);
        Assert.Equal(WebApiState.LOGINED, WebApiManager.State);
        Assert.Equal(100001, user.UserCode);
        Assert.Equal(5000, user.Gold);
        Assert.Equal(30, user.StaminaMax);
        Assert.Equal(30, user.MonsterBoxMax);

        JToken sold = null;
        WebApiManager.Instance.Request("fangs/sell", new JObject { { "ids", new JArray(4) } }, r => sold = r);
        Assert.True(EngineLoop.RunUntil(() => sold != null, 3000));
        // The sale's answer echoes the sold ids and carries the gold after the sale.
        Assert.Equal(new[] { 4 }, sold["ids"].Select(t => (int)t).ToArray());

        JToken all = null;
        WebApiManager.Instance.Request("user/get_all", null, r => all = r);
        Assert.True(EngineLoop.RunUntil(() => all != null, 3000));
        Assert.DoesNotContain(4, all["fangs"].Select(f => (int)f["Id"]));
        // The next get_all shows the same gold, so the sale was kept on the server.
        Assert.Equal((int)sold["gold"], (int)all["gold"]);
    }
}
