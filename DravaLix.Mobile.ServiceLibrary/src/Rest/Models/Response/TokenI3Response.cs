/*
 * An access token response: the token, its type, and the date and time it expires.
 */
using System;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Response
{
    public class TokenI3Response
    {
        public string AccessToken { get; set; }

        public string TokenType { get; set; }

        public DateTime ExpirationDate { get; set; }
    }
}
