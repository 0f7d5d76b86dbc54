/*
 * Credit-score and dashboard records whose string fields arrive encrypted and are decrypted in
 * place. The two dashboard results pass Decrypt on to their CreditScoreDetail and Dashboard and
 * skip null parts. The ST result holds a list of details and the ID result holds a single one.
 * Each record keeps an isEncrypted flag, so repeated Decrypt calls change nothing. ICrypto is
 * fetched from DependencyService on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TrackerMobile
{
	public class CreditScoreDetail
	{
		public CreditScoreDetail()
		{
		}

		/// <summary>
		/// Starts true and is set false after the first Decrypt, so later calls skip every field.
		/// </summary>
		private bool isEncrypted = true;

		public List<string> Factors {get; set;}
		public string PopulationRank {get; set;}
		public string BureauLogo {get;set;}
		public string CreditScoreBureau {get;set;}

		public string Rating { get; set; }
		public string Score { get; set; }
		public string ScoreDate { get; set; }
		public string ScoreGrade { get; set; }

		/// <summary>
		/// Decrypts seven string fields and each Factors entry. Factors is rebuilt as a new list,
		/// and a null Factors stays null.
		/// </summary>
		public void Decrypt() {
			var crypto = Xamarin.Forms.DependencyService.Get<Core.Services.ICrypto>();
			if (isEncrypted) {
				PopulationRank = crypto.Decrypt(PopulationRank);
				Rating = crypto.Decrypt(Rating);
				BureauLogo = crypto.Decrypt(BureauLogo);
				CreditScoreBureau = crypto.Decrypt(CreditScoreBureau);
				Score = crypto.Decrypt(Score);
				ScoreDate = crypto.Decrypt(ScoreDate);
				ScoreGrade = crypto.Decrypt(ScoreGrade);
				if (Factors != null) {
					Factors = Factors.Select((arg) => 
						{
							return crypto.Decrypt(arg);
						}).ToList();
				}
			}
			isEncrypted = false;
		}

		/// <summary>
		/// Shows values as they stand, so before Decrypt the output is encrypted text. BureauLogo
		/// and CreditScoreBureau are left out, and Factors prints as its list type name.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[CreditScoreDetail: Factors={0}, PopulationRank={1}, Rating={2}, Score={3}, ScoreDate={4}, ScoreGrade={5}]", Factors, PopulationRank, Rating, Score, ScoreDate, ScoreGrade);
		}
	}

	public class GetSTDashboardResult : BaseResult
	{
		public GetSTDashboardResult()
		{
		}

		public List<CreditScoreDetail> CreditScoreDetail {get; set;}
		public Dashboard Dashboard {get; set;}

		public void Decrypt() {
			if (this.CreditScoreDetail != null) {
				foreach (var c in this.CreditScoreDetail) {
					c.Decrypt();
				}
			}
			if (this.Dashboard != null) {
					this.Dashboard.Decrypt();
			}
		}
	}

	public class GetIDDashboardResult: BaseResult
	{
		public GetIDDashboardResult()
		{
		}

		public CreditScoreDetail CreditScoreDetail {get; set;}
		public Dashboard Dashboard {get; set;}

		public void Decrypt() {
			if (this.CreditScoreDetail != null) {
				this.CreditScoreDetail.Decrypt();
			}
			if (this.Dashboard != null) {
					this.Dashboard.Decrypt();
			}
		}
	}

	public class Dashboard
	{
		public Dashboard()
		{
		}

		private bool isEncrypted = true;

		public string Authenticated {get; set;}
		public string CFMStatus { get; set; }
		public string CreditReportID { get; set; }
		public string LastReportPulledDate { get; set; }
		public int? NewAlertCount {get; set;}
		public string NewReportAvailable { get; set; }
		public string NextReportAvailableDate { get; set; }

		/// <summary>
		/// Only Authenticated and CreditReportID are decrypted. The other fields are used as
		/// received.
		/// </summary>
		public void Decrypt() {
			var crypto = Xamarin.Forms.DependencyService.Get<Core.Services.ICrypto>();
			if (isEncrypted) {
				Authenticated = crypto.Decrypt(Authenticated);
				CreditReportID = crypto.Decrypt(CreditReportID);
			}
			isEncrypted = false; 
		}

		/// <summary>
		/// True when Authenticated is "yes" or "true" in any letter case; null or any other text
		/// gives false. The result is only meaningful after Decrypt.
		/// </summary>
		public bool IsAuthenticated {
			get {
				return "yes".Equals(Authenticated, StringComparison.OrdinalIgnoreCase) ||
					"true".Equals(Authenticated, StringComparison.OrdinalIgnoreCase);
			}
		}

		public bool IsNewReportAvailable {
			get {
				return "yes".Equals(NewReportAvailable, StringComparison.OrdinalIgnoreCase) || "true".Equals(NewReportAvailable, StringComparison.OrdinalIgnoreCase);
			}
		}

		public override string ToString()
		{
			return string.Format("[Dashboard: Authenticated={0}, CFMStatus={1}, CreditReportID={2}, LastReportPulledDate={3}, NewAlertCount={4}, NewReportAvailable={5}, NextReportAvailableDate={6}]", Authenticated, CFMStatus, CreditReportID, LastReportPulledDate, NewAlertCount, NewReportAvailable, NextReportAvailableDate);
		}
	}
}
