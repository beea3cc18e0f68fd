-- Loaded once the master data is bound (Managers.Bind), before the title screen starts.
Hooks = Hooks or {}

-- The home screen waits after this hook until is_version_checked is set; no check is made.
function Hooks.OnEnterHomeScene()
	HomeManager.GetInstance().is_version_checked = true
end

-- The tower's main screen runs this as it opens; the ready screens start a tower run (solo_duel/start)
-- only once the tower is ready, which only a script sets.
function Hooks.OnSoloDuelMainStart()
	HomeManager.GetInstance().IsSoloDuelReady = true
end

-- The end of a solo duel sends the sum of the points of the TreasureBonus values this returns.
function CalculateTreasurePoint(param, charas, dungeon)
	return {}
end

-- The hooks (ExecuteSafe) run only while the scripts are ready. Each scene stops them as it
-- starts (StopUpdate); this thread, resumed once a frame, makes them ready again. The file is
-- loaded again when the master data is reloaded; the thread is started once.
if not ReadyThread then
	ReadyThread = true
	ScriptMachine.ExecuteThreadWithFuncionFromLua(function()
		while true do
			if not ScriptMachine.Instance.IsUpdateReady then
				ScriptMachine.UpdateReady()
			end
			coroutine.yield()
		end
	end)
end
