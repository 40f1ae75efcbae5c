/*
 * Carries an action that callers can invoke to retry, alongside network status.
 */
using System;

namespace DravaLix.Mobile.Domain.DTOs
{
    public class NetworkStatusDto
    {
        public Action RetryCallback { get; set; }
    }
}
