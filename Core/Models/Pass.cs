using System;

namespace Core.Models
{
    /// <summary>
    /// A single entry pass record.
    /// </summary>
    public class Pass
    {
        public int id { get; set; }
        /// <summary>
        /// Read back as round-trip ISO text; assigning it parses through ParseDate, which throws on
        /// invalid text.
        /// </summary>
        public string date { get { return dateTime.ToString("O"); } set { dateTime = value.ParseDate(); } }
        public string userName { get; set; }
        public string passName { get; set; }
        public DateTime dateTime { get; set; }
    }
}
