/*
 * Base class with a settable Name, which PersonsContentPage filters on.
 */
namespace Core.Models
{
	public class INameable
	{
		public INameable()
		{
		}
		public string Name { get; set; }
	}
}
