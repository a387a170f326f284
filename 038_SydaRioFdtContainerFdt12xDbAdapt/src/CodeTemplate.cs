/*
 * Declares an internal class with no members beyond an empty constructor.
 */
namespace SydaRio.FdtContainer.Fdt12xDbAdapter 
{
	internal class CodeTemplate 
	{

		public CodeTemplate()
		{
		}
	}
}
