/*
 * Pairs a parsed System.Version with a free-form build label for display, e.g. "v1.2.3 (45)" from
 * ToString or "1-2-3" from GetDashed.
 */
using System;

namespace Core.Models
{
    public class AppVersion
    {
        public Version MainVersion { get; private set; }

        public string Build { get; private set; }

        public AppVersion (object mainVersion, object buildNumber)
        {
            this.Build = buildNumber.ToString ();
            // Version parsing throws if the text is not two to four dot-separated numbers.
            this.MainVersion = new Version (mainVersion.ToString ());
        }

        public override string ToString ()
        {
            return string.Format ("v{0} ({1})",this.MainVersion.ToString(),this.Build);
        }

        public string GetDashed()
        {
            return this.MainVersion.ToString().Replace('.', '-');
        }
    }
}
