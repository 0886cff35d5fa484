-- The accessors of the C# class tables that LuaState's createcstable builds.
-- mt is a class's method table mt<Type>; its metatable chain mtp<Base> leads to the base classes.

-- an instance (userdata): obj.name calls get_name(obj) where a getter exists, else gives the method
function cs_index(mt)
    return function(obj, key)
        local getter = mt["get_" .. key]
        if getter then
            return getter(obj)
        end
        return mt[key]
    end
end

-- obj.name = value calls set_name(obj, value)
function cs_newindex(mt)
    return function(obj, key, value)
        local setter = mt["set_" .. key]
        if not setter then
            error("no writable member " .. tostring(key), 2)
        end
        setter(obj, value)
    end
end

-- the global class table: Type.name calls the static getter get_name(), else gives the static function
function csmt_index(mt)
    return function(cls, key)
        local getter = mt["get_" .. key]
        if getter then
            return getter()
        end
        return mt[key]
    end
end

-- Type.name = value calls the static setter set_name(value)
function csmt_newindex(mt)
    return function(cls, key, value)
        local setter = mt["set_" .. key]
        if not setter then
            error("no writable static member " .. tostring(key), 2)
        end
        setter(value)
    end
end
