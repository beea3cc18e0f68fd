-- The Japanese name of enemy.lua (Language.GetFilename); the scripts hold no text of either language.
ScriptMachine.Require("enemy.lua")
