// Stand-in for the parts of Boo's and UnityScript's runtime that the converted scripts call
// (Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.UnityRuntimeServices). Not those libraries.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool EqualityOperator(object a, object b) => a == null ? b == null : a.Equals(b);

        public static object Coerce(object value, Type type) =>
            value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);

        /// <summary>The value as an enumerable: the array or collection itself.</summary>
        public static IEnumerable GetEnumerable(object value) =>
            value as IEnumerable ?? throw new ArgumentException("not enumerable: " + value);

        public static string op_Addition(string a, object b) => a + b;
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static Type GetTypeOf(object value) => value?.GetType();
    }
}
