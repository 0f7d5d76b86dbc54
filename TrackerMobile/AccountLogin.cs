/*
 * Reply shapes for user validation, fetching and answering a security question, and password
 * verification. Each response class holds one result, and each result derives from the empty
 * BaseResult.
 */
namespace TrackerMobile
{
	public class ValidateUserResponse
	{
		public ValidateUserResponse()
		{
		}
		public ValidateUserResult ValidateUserResult { get; set;}
	}

	public class ValidateUserResult: BaseResult
	{
		public ValidateUserResult()
		{
		}
	}

	public class GetSecurityQuestionResponse
	{
		public GetSecurityQuestionResponse()
		{
		}
		public GetSecurityQuestionResult GetSecurityQuestionResult { get; set;}
	}

	public class GetSecurityQuestionResult: BaseResult
	{
		public GetSecurityQuestionResult()
		{
		}
		/// <summary>
		/// The answer-submission result returns this same SecurityQuestion type.
		/// </summary>
		public SecurityQuestion SecurityQuestion {get; set;}
	}

	public class SecurityQuestion
	{
		public SecurityQuestion()
		{
		}
		/// <summary>
		/// All four fields are plain strings, QuestionID included, so nothing here parses numbers.
		/// </summary>
		public string Answer { get; set; }
		public string Override { get; set; }
		public string Question { get; set; }
		public string QuestionID { get; set; }
	}

	public class SubmitSecurityAnswerResponse
	{
		public SubmitSecurityAnswerResponse()
		{
		}
		public SubmitSecurityAnswerResult SubmitSecurityAnswerResult { get; set;}
	}

	public class SubmitSecurityAnswerResult : BaseResult
	{
		public SubmitSecurityAnswerResult()
		{
		}

		public SecurityQuestion SecurityQuestion {get; set;}
	}

	public class VerifyPasswordResponse
	{
		public VerifyPasswordResponse()
		{
		}
		public VerifyPasswordResult VerifyPasswordResult { get; set;}
	}

	public class VerifyPasswordResult : BaseResult
	{
		public VerifyPasswordResult()
		{
		}
	}
}
