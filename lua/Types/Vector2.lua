-- Vector2 as it crosses between C# and Lua: a table with x and y
Vector2 = {}
Vector2.__index = Vector2

function Vector2.New(x, y)
    return setmetatable({x = x or 0, y = y or 0}, Vector2)
end

function Vector2.__tostring(v)
    return string.format("(%g, %g)", v.x, v.y)
end

_Vector2Ctor_ = Vector2.New
return Vector2
