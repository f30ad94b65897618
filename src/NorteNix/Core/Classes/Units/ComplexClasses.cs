namespace NorteNix.Core.Classes.Units
{
	/// <summary>
	/// Empty holder type for the unit of the text paint mode and image position types.
	/// </summary>
	public sealed class ComplexClasses
	{
	}
}
