/*
 * Reply shapes for benefit categories, benefits by category ID, health providers and entertainment
 * data. Each response wraps a result that adds no fields to BaseResult.
 */
namespace TrackerMobile
{
	public class GetCategoryListResponse
	{
		public GetCategoryListResponse()
		{
		}
		public GetCategoryListResult GetCategoryListResult {get; set;}
	}

	public class GetCategoryListResult : BaseResult
	{
		public GetCategoryListResult()
		{
		}
	}

	public class GetBenefitsByCategoryIdResponse
	{
		public GetBenefitsByCategoryIdResponse()
		{
		}
		public GetBenefitsByCategoryIdResult GetBenefitsByCategoryIdResult { get; set;}
	}

	public class GetBenefitsByCategoryIdResult : BaseResult
	{
		public GetBenefitsByCategoryIdResult()
		{
		}
	}

	public class GetHealthProvidersResponse
	{
		public GetHealthProvidersResponse()
		{
		}
		public GetHealthProvidersResult GetHealthProvidersResult { get; set;}
	}

	public class GetHealthProvidersResult : BaseResult
	{
		public GetHealthProvidersResult()
		{
		}
	}

	public class GetEntertainmentDataResponse
	{
		public GetEntertainmentDataResponse()
		{
		}
		/// <summary>
		/// This is named GetEntertainmentResult, unlike its type GetEntertainmentDataResult.
		/// </summary>
		public GetEntertainmentDataResult GetEntertainmentResult {get;set;}
	}

	public class GetEntertainmentDataResult : BaseResult
	{
		public GetEntertainmentDataResult()
		{
		}
	}
}
