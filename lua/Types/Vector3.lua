-- Vector3 and Vector4 as they cross between C# and Lua: tables with x, y, z (and w)
Vector3 = {}
Vector3.__index = Vector3

function Vector3.New(x, y, z)
    return setmetatable({x = x or 0, y = y or 0, z = z or 0}, Vector3)
end

function Vector3.__tostring(v)
    return string.format("(%g, %g, %g)", v.x, v.y, v.z)
end

Vector4 = {}
Vector4.__index = Vector4

function Vector4.New(x, y, z, w)
    return setmetatable({x = x or 0, y = y or 0, z = z or 0, w = w or 0}, Vector4)
end

function Vector4.__tostring(v)
    return string.format("(%g, %g, %g, %g)", v.x, v.y, v.z, v.w)
end

_Vector3Ctor_ = Vector3.New
_Vector4Ctor_ = Vector4.New
return Vector3
