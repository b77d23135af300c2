using UnityEngine;
using System.Collections;
using Jint;
using Jint.Runtime.Interop;

/// <summary>
/// Runs the script code that CMEngine writes for dialogue conditions and user scripts, with Evil
/// and GameObject reachable by name. Whole numbers come back into Variable as int, as CMEngine's
/// casts expect.
/// </summary>
public class Evil
{
    public static Hashtable Variable = new Hashtable();
    public static bool boolVal;

    private static Engine engine;

    public static void uate(string code)
    {
        if (engine == null) {
            engine = new Engine();
            engine.SetValue("Evil", TypeReference.CreateTypeReference(engine, typeof(Evil)));
            engine.SetValue("GameObject", TypeReference.CreateTypeReference(engine, typeof(GameObject)));
        }
        engine.Execute(code);
        foreach (object key in new ArrayList(Variable.Keys)) {
            if (Variable[key] is double && (double)Variable[key] == System.Math.Floor((double)Variable[key])) {
                Variable[key] = (int)(double)Variable[key];
            }
        }
    }
}
