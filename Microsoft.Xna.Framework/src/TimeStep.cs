/*
 * Defines a three-value enum naming time-step modes, Variable through Fixed.
 */
namespace Microsoft.Xna.Framework
{
	public enum TimeStep
	{
		Variable,
		Mixed,
		Fixed
	}
}
