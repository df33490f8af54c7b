/*
 * Contract of a draw method: the family names it accepts and the action that draws one.
 */
using System;
using System.Collections.Generic;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] tokenNames, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> drawMethod) DrawMethod();
    }
}
