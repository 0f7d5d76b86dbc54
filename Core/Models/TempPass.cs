/*
 * Two data classes, each with a numeric id and a name.
 */
namespace Core.Models
{
	public class TempPass
	{
		public TempPass()
		{
		}

		public double id { get; set; }
		public string name { get; set; }
	}
	public class PersonWithPass : INameable
	{
		public PersonWithPass()
		{
		}
		public double id { get; set; }
		/// <summary>
		/// Reads and writes the inherited Name, so name and Name always hold the same text, and a
		/// search on Name also covers this value.
		/// </summary>
		public string name { get { return this.Name; } set { this.Name = value; } }
		public bool hidden { get; set; }
		public bool tempPass { get; set; }
		public int passCount { get; set; }
	}
}
