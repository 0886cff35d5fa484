-- preload: returns the start function that EntryPoint calls once a frame until it returns true;
-- each call loads one module of the list
local modules = { "entry" }
local loaded = 0

return function()
    if loaded < #modules then
        loaded = loaded + 1
        require(modules[loaded])
    end
    return loaded == #modules
end
