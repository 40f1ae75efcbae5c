/*
 * Holds an access token and its type; Bearer is the only token type defined.
 */
namespace DravaLix.Rest.Abstractions.Standard.Dtos
{
    public enum TokenType
    {
        Bearer
    }

    public class OAuthToken
    {
        public string AccessToken { get; set; }
        public TokenType TokenType { get; set; }
    }
}
