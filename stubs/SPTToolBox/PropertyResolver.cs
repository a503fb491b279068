// Stand-in for SPTToolBox.PropertyResolver of the toolbox library (see README): the member name named by a lambda.
using System;
using System.Linq.Expressions;

namespace SPTToolBox
{
    public static class PropertyResolver
    {
        /// <summary>
        /// Returns "X" for <c>v => v.X</c>. The source is only used for type inference and may be null.
        /// Also called in extension form: <c>view.GetPropertyName(v => v.IsDirty)</c>.
        /// </summary>
        public static string GetPropertyName<T>(this T source, Expression<Func<T, object>> property)
        {
            Expression body = property.Body;
            // Value-type members are boxed to object through a Convert node.
            while (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked)
            {
                body = ((UnaryExpression)body).Operand;
            }
            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression must name a property or field: " + property, "property");
            }
            return member.Member.Name;
        }
    }
}
