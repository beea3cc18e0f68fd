-- The Japanese name of bootstrap.lua (Language.GetFilename); the scripts hold no text of either language.
ScriptMachine.Require("bootstrap.lua")
