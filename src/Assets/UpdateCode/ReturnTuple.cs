// what an update coroutine hands back to its caller: it sets the values before it ends
public class ReturnTuple<T0>
{
    public T0 value_0;
}

public class ReturnTuple<T0, T1>
{
    public T0 value_0;
    public T1 value_1;
}

public class ReturnTuple<T0, T1, T2, T3, T4, T5, T6>
{
    public T0 value_0;
    public T1 value_1;
    public T2 value_2;
    public T3 value_3;
    public T4 value_4;
    public T5 value_5;
    public T6 value_6;
}
