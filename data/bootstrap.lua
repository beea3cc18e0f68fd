-- Loaded first from the content store (InitializeManager), before the other files are fetched.

-- ScriptMachine.ExecuteThread runs a Lua function as a thread through these: Create makes the
-- thread of the function and its arguments, Status tells whether it is "suspended" (it is then
-- resumed once a frame) or "dead", Resume runs it to its next coroutine.yield().
CoroutineWrapper = {}

function CoroutineWrapper.Create(func, ...)
	local args = table.pack(...)
	return coroutine.create(function()
		return func(table.unpack(args, 1, args.n))
	end)
end

function CoroutineWrapper.Status(co)
	return coroutine.status(co)
end

function CoroutineWrapper.Resume(co)
	local ok, err = coroutine.resume(co)
	if not ok then
		error(debug.traceback(co, err), 0)
	end
end

-- The functions the game calls by name ("Hooks.OnEnterHomeScene", ...).
Hooks = {}
