using UnityEngine;
using System;

/// <summary>
/// Integer value clamped to the range 0 to Max by the + and - operators. Both operators change the
/// instance in place and return it.
/// </summary>
public class Stat
{
    public int Current;
    public int Max;

    /// <summary>
    /// Starts full: Current equals Max.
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
        int newVal = Math.Min(Current + value, Max);
        Current = newVal;
        return this;
    }

    Stat Sub(int value)
    {
        int newVal = Math.Max(Current - value, 0);
        Current = newVal;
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
