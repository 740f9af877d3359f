// Stand-in for the host program's plug-in contract: the host loads each draw method through it.
using System;
using System.Collections.Generic;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] ids, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> createMethod) DrawMethod();
    }
}
