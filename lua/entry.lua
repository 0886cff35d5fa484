-- entry: the globals that EntryPoint calls, and the game's first step
local config = require "EntryPointConfig"

local game = { ticks = 0, timerFired = 0, events = {} }
Game = game

function SetUserName(user, password, ip, port)
    game.user, game.password, game.ip, game.port = user, password, ip, port
end

function SetCreateConsole(create)
    game.createConsole = create
end

-- protocol ids whose GameDataSend the client filters
function GetGameDataSendFilter()
    return {}
end

-- resource paths that are never released
function GetDontReleaseResPath()
    return {}
end

-- the first step: the login panel under the UI root, and a timer that marks the login as shown
function StartGame()
    print("StartGame", game.user, game.ip, game.port, config.LuaPath)
    local panel = GameObject.GameObject("Panel_Login")
    panel.transform.parent = GUIRoot.GetUIRootObj().transform
    local label = panel:AddComponent("UILabel")
    label.text = "Login: " .. tostring(game.user) .. "@" .. tostring(game.ip) .. ":" .. tostring(game.port)
    game.loginLabel = label
    GameUtil.AddGlobalTimer(0.1, true, function()
        game.timerFired = game.timerFired + 1
        print("Login panel shown:", label.text)
    end)
end

function TickGame(dt)
    game.ticks = game.ticks + 1
    print("TickGame", game.ticks, dt)
end

function LateTickGame(dt)
end

function OnApplicationPause(paused)
end

-- where a Lua function was defined, for the error messages of LuaState.GetFunctionInfo
function FormatFunctionInfo(f)
    local info = debug.getinfo(f, "S")
    return info.short_src .. ":" .. info.linedefined
end

-- the events the C# side calls by name (protocols, objects, camera, cutscenes, shake): the latest of each is
-- kept with its arguments in Game.events for the game's logic to read
for _, name in ipairs({ "ProcessGameDataSend", "OnObjectMove", "OnObjectTurn", "OnObjectNotifyPropDelta",
        "OnObjectPerformSkill", "OnObjectBeAttacked", "OnObjectStopSession", "OnZoomChange", "OnMainCameraEndOp",
        "OnShake", "Drama_Init", "Drama_Event", "Drama_Finish" }) do
    _G[name] = function(...)
        game.events[name] = { ... }
    end
end
