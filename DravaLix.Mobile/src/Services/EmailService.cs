/*
 * Opens the device mail composer with a subject, body and recipients through Xamarin.Essentials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Framework.Services.Contracts;
using Xamarin.Essentials;

namespace DravaLix.Mobile.Services
{
	public class EmailService : IEmailService
	{
		public async Task ComposeAsync(string subject, string body, List<string> toRecipients, List<string> ccRecipients = null, List<string> bccRecipients = null)
		{
			try
			{
				var message = new EmailMessage()
				{
					Subject = subject,
					Body = body,
					To = toRecipients
				};

				// Cc and Bcc are set only when their lists have entries; null or empty lists leave
				// them unset.
				if (ccRecipients != null && ccRecipients.Any())
					message.Cc = ccRecipients;

				if (bccRecipients != null && bccRecipients.Any())
					message.Bcc = bccRecipients;

				// Any exception, including unsupported email, is caught below, so the returned
				// task finishes without error.
				await Email.ComposeAsync(message);
			}
			catch (FeatureNotSupportedException)
			{
				// Email is not supported on this device
			}
			catch (Exception)
			{
				// Some other exception occurred
			}
		}
	}
}
