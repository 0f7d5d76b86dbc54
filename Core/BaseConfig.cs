/*
 * Holds app-wide configuration, chiefly the REST base address. Subclasses are expected to publish
 * themselves through Instance. Construction runs Init, and Init reads the TRACKER_BASE_URL
 * environment variable, falling back to Constants.TrackerHost. Any exception while doing so is
 * logged and swallowed, leaving BaseUrl unchanged.
 */
using System;

namespace Core
{
    public abstract class BaseConfig
    {
        public static BaseConfig Instance { get; protected set; }

		public int ViewMethod { get; set; } = 6;

        /// <summary>
        /// URL For Rest Calls
        /// </summary>
        /// <value>The base URL.</value>
        public string BaseUrl { get; set; }

        public string BaseUrlBase
        {
            get
            {
                // An address with no path (its last slash inside "//") is already the base.
                var slash = BaseUrl.LastIndexOf( '/' );
                return slash > BaseUrl.IndexOf( "//" ) + 1 ? BaseUrl.Substring( 0, slash ) : BaseUrl;
            }
        }

        public string LoginHelpUrl { get; set; }

        public BaseConfig ()
        {
            Init();
        }

        /// <summary>
        /// Public, so calling it again re-reads the environment and overwrites any BaseUrl set
        /// since.
        /// </summary>
        public void Init()
        {
            Logging.Logger.Trace("Initialize Base Config");
            SetEnvironment();
        }

        void SetEnvironment()
        {
            try
            {
                this.BaseUrl = Environment.GetEnvironmentVariable("TRACKER_BASE_URL") ?? Constants.TrackerHost;

                Logging.Logger.Trace("Environment set.");
            }
            catch (Exception ex)
            {
                Logging.Logger.LogException(ex);
            }
        }
    }
}
