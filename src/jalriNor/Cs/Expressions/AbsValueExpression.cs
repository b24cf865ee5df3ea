namespace jalriNor.Cs.Expressions
{
	/// <summary>
	/// Base of expressions that evaluate to a value of type T, made from their source text.
	/// </summary>
	public abstract class AbsValueExpression<T>
	{
		public AbsValueExpression(string expressionStr)
		{
		}
	}
}
