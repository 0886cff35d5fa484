namespace HTMLEngine
{
    // 可池化的物体
    internal delegate void ObjectPoolHandler(PoolableObject obj);
}
