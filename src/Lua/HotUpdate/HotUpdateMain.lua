-- The hot-update entry: CustomLuaClient runs this file, then calls HotUpdateMain.Init.
HotUpdateMain = {}

function HotUpdateMain.Init()
    print("HotUpdateMain.Init: resources are up to date")
end

-- The game's Lua main table; CustomLuaClient.Destroy calls Main.OnDestroy.
Main = {}

function Main.OnDestroy()
    print("Main.OnDestroy")
end
