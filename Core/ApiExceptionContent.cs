/*
 * Holds the error and error_description fields of an API error body.
 */
namespace Core
{
	public class ApiExceptionContent
	{
		public ApiExceptionContent()
		{
		}

		public string error {get;set;}
		public string error_description {get;set;}

	}
}
