/*
 * Integer counter with a maximum. The + and - operators change the instance in place and return
 * it, clamping Current to 0..Max. Example: Current 1, Max 3 gives 3 after +5 and 0 after -4.
 */
using UnityEngine;
using System;

public class Stat
{
    public int Current;
    public int Max;

    /// <summary>
    /// A single value starts the stat full, with Current equal to Max.
    /// </summary>
    public Stat(int current) : this(current,current)
    {

    }
    public Stat(int current, int max)
    {
        Current = current;
        Max = max;
    }

    Stat Add(int value)
    {
        Current = Math.Min(Current + value, Max);
        return this;
    }

    Stat Sub(int value)
    {
        Current = Math.Max(Current - value, 0);
        return this;
    }

    public static Stat operator +(Stat stat, int value)
    {
        return stat.Add(value);
    }

    public static Stat operator -(Stat stat, int value)
    {
        return stat.Sub(value);
    }
}
