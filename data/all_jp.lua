-- The Japanese name of all.lua (Language.GetFilename); the scripts hold no text of either language.
ScriptMachine.Require("all.lua")
