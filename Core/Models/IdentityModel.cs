/*
 * Carries login credentials; IsNotEmpty is true only when both UserName and Password are non-empty
 * strings.
 */
using System;

namespace Core.Models
{
	public class IdentityModel
	{
		public IdentityModel()
		{
		}

        public string UserName { get; set; }
        public string Password { get; set; }
		public bool IsAdmin { get; set; }

		public bool IsNotEmpty()
		{
            return !String.IsNullOrEmpty(UserName) && !String.IsNullOrEmpty(Password);
		}



	}
}
