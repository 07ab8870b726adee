/*
 * Stores one int per function for red-point display, and each update replaces that function's
 * earlier value.
 */
using System.Collections.Generic;

public class RedPointManager : ManagerTemplate<RedPointManager>
{
    public Dictionary<FunctionOpenTemplate.Function, int> funcUnitNodes = new Dictionary<FunctionOpenTemplate.Function, int>();

    public void updateFuncUnitNode(FunctionOpenTemplate.Function function, int show)
    {
        funcUnitNodes[function] = show;
    }
}
