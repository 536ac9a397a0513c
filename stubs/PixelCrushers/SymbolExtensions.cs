// Stand-in for the Dialogue System's SymbolExtensions: the MethodInfo named by a call expression.
using System;
using System.Linq.Expressions;
using System.Reflection;

public static class SymbolExtensions
{
    public static MethodInfo GetMethodInfo(Expression<Action> expression)
    {
        return ((MethodCallExpression)expression.Body).Method;
    }
}
