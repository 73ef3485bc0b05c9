/*
 * Picks one delegate from an array by the name of an enum member whose value is its index,
 * starting with the delegate at index 0.
 */
using System;

public class EnumeratedDelegate<TEnum, TDelegate>
{
    public TDelegate[] functions;
    public TDelegate CurrentFunction;

    public EnumeratedDelegate(TDelegate[] functions)
    {
        this.functions = functions;
        CurrentFunction = functions[0];
    }

    public void SetFunctionByName(string name)
    {
        CurrentFunction = functions[Convert.ToInt32(Enum.Parse(typeof(TEnum), name))];
    }
}
