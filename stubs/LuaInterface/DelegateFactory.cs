// Stand-in for tolua's generated DelegateFactory: a delegate of any Action/Func type that calls a Lua function.
using System;
using System.Linq.Expressions;
using System.Reflection;
using LuaInterface;

public static class DelegateFactory
{
    private static readonly MethodInfo Invoke = typeof(LuaFunction).GetMethod("Invoke", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// Any delegate type is built here, but tolua's generated factory throws for a type it did not
    /// register.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func)
    {
        MethodInfo method = t.GetMethod("Invoke");
        ParameterExpression[] ps = Array.ConvertAll(method.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
        Expression args = Expression.NewArrayInit(typeof(object), Array.ConvertAll(ps, p => (Expression)Expression.Convert(p, typeof(object))));
        Expression call = Expression.Call(Expression.Constant(func), Invoke, Expression.Constant(method.ReturnType), args);
        return Expression.Lambda(t, typeof(void) == method.ReturnType ? call : Expression.Convert(call, method.ReturnType), ps).Compile();
    }
}
