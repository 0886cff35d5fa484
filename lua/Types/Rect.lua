-- Rect as it crosses between C# and Lua: a table with x, y, width and height
Rect = {}
Rect.__index = Rect

function Rect.New(x, y, width, height)
    return setmetatable({x = x or 0, y = y or 0, width = width or 0, height = height or 0}, Rect)
end

function Rect.__tostring(r)
    return string.format("(x:%g, y:%g, width:%g, height:%g)", r.x, r.y, r.width, r.height)
end

_RectCtor_ = Rect.New
return Rect
