/*
 * Access token with its type and an absolute expiration date.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities
{
    public class TokenI3
    {
        public string AccessToken { get; set; }
        public string TokenType { get; set; }
        public DateTime ExpirationDate { get; set; }
    }
}
