/*
 * Composes an email to the given recipients. The cc and bcc lists are optional and default to
 * null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IEmailService
    {
        Task ComposeAsync(string subject, string body, List<string> toRecipients, List<string> ccRecipients = null, List<string> bccRecipients = null);
    }
}
