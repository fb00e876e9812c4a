/*
 * Holds three strings: a code verifier, a code challenge and a code state.
 */
namespace CalvaDor.AccountancyBookingLibrary.Entities
{
    public class Challenge
    {
        public string CodeVerifier { get; set; }
        public string CodeChallenge { get; set; }
        public string CodeState { get; set; }
    }
}
