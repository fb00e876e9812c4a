/*
 * Outcome flag plus messages; Valid defaults to false, and Errors starts empty.
 */
using System.Collections.Generic;

namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class Result
    {
        public bool Valid { get; set; }
        public List<string> Errors { get; set; } = new List<string>();
    }
}
