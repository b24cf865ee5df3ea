namespace jalriNor.Cs.Expressions
{
	/// <summary>
	/// Base of expressions that evaluate to a value of type T; keeps the source text it was made
	/// from.
	/// </summary>
	public abstract class AbsValueExpression<T>
	{
		protected string expressionStr;

		public AbsValueExpression(string expressionStr)
		{
			this.expressionStr = expressionStr;
		}
	}
}
