/*
 * Base for expressions that evaluate to bool, built from an expression string.
 */
namespace jalriNor.Cs.Expressions
{
	public abstract class AbsBoolExpression:AbsValueExpression<bool>
	{
		public AbsBoolExpression(string expressionStr):base(expressionStr)
		{
			
		}
	}
}
