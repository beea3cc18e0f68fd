using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in the "Engine" collection run one after another, because they share static engine
    /// state such as EngineLoop, _G.Cfs and the singletons.
    /// </summary>
    [Collection("Engine")]
    public class LuaTests
    {
        readonly ScriptMachine machine;

        public LuaTests()
        {
            // Each test starts from a reset loop and its own new persistent folder, so no test
            // reads what an earlier one wrote there.
            EngineLoop.Reset();
            EngineLoop.SetFolders(TestData.Dir, Path.Combine(Path.GetTempPath(), "lua-tests-" + Guid.NewGuid().ToString("N")));
            // The content store the build writes (data/cfs/local), with the shipped scripts.
            _G.Cfs = new Cfs.Cfs(Path.Combine(TestData.Dir, "cfs"), new Uri("http://127.0.0.1:1/"), "local");
            machine = new GameObject("ScriptMachine").AddComponent<ScriptMachine>();
            machine.LoadFile("bootstrap.lua");
            machine.LoadFile("all.lua");
        }

        [Fact]
        public void ShippedHookSetsHomeManagerFieldThroughItsBinder()
        {
            var home = new GameObject("HomeManager").AddComponent<HomeManager>();
            Assert.Same(machine, ScriptMachine.Instance);
            Assert.True(machine.IsUpdateReady);
            Assert.False(home.is_version_checked);

            machine.ExecuteSafe("Hooks.OnEnterHomeScene");
            Assert.True(home.is_version_checked);

            // A script reads back a field the C# side set.
            home.IsButtonBack = true;
            machine.DoExecute("function Probe() return HomeManager.GetInstance().IsButtonBack end");
            Assert.Equal(true, machine.Execute("Probe"));
        }

        [Fact]
        public void ScriptThreadMakesHooksReadyAgainAfterASceneStopsThem()
        {
            machine.DoExecute("calls = 0 function Hooks.Count() calls = calls + 1 end function Calls() return calls end");
            // While updates are stopped, a hook call is skipped, so calls stays 0 until one frame
            // makes the hooks ready again.
            machine.StopUpdate();
            machine.ExecuteSafe("Hooks.Count");
            // A Lua integer comes back boxed as a long, so the expected value must be 0L; an int 0
            // would not be equal.
            Assert.Equal(0L, machine.Execute("Calls"));
            EngineLoop.RunFrames(1);
            Assert.True(machine.IsUpdateReady);
            machine.ExecuteSafe("Hooks.Count");
            Assert.Equal(1L, machine.Execute("Calls"));

            bool finished = false;
            // The script yields twice, so the callback cannot run inside this call; RunUntil gives
            // it at most 10 frames.
            machine.ExecuteThreadWithString("coroutine.yield() coroutine.yield()", () => finished = true);
            Assert.False(finished);
            Assert.True(EngineLoop.RunUntil(() => finished, 10));
        }

        [Fact]
        public void ScriptErrorsAreLoggedNotThrown()
        {
            var logs = new List<string>();
            Application.LogCallback onLog = (text, stack, type) => logs.Add(type + ": " + text);
            Application.logMessageReceived += onLog;
            // Debug.LuaCallName puts the failing hook's name into the log. Both settings are put
            // back in finally, since Configure outlives the test.
            Configure.Parse("Dev=true\nDebug.LuaCallName=true");
            try
            {
                machine.DoExecute("local broken = nil + 1", "broken.lua");
                Assert.Contains(logs, l => l.StartsWith("Exception: ") && l.Contains("broken.lua:1"));

                machine.DoExecute("function Hooks.Fail() error('boom') end");
                // A Lua error inside Execute is logged and gives null; it does not throw.
                Assert.Null(machine.Execute("Hooks.Fail"));
                Assert.Contains(logs, l => l.Contains("Hooks.Fail") && l.Contains("is call error"));
            }
            finally
            {
                Configure.Parse("Dev=false\nDebug.LuaCallName=false");
                Application.logMessageReceived -= onLog;
            }
        }
    }
}
