/*
 * Forwards share requests to Xamarin.Essentials, converting the app's own ShareTextRequest into
 * the library type first.
 */
using System.Threading.Tasks;
using DravaLix.Mobile.Framework.Services.Contracts;

namespace DravaLix.Mobile.Services
{
	public class Share : IShare
	{
		Task IShare.RequestAsync(string text)
		{
			return Xamarin.Essentials.Share.RequestAsync(text);
		}

		Task IShare.RequestAsync(string text, string title)
		{
			return Xamarin.Essentials.Share.RequestAsync(text, title);
		}

		Task IShare.RequestAsync(ShareTextRequest request)
		{
			return Xamarin.Essentials.Share.RequestAsync(Convert(request));
		}

		/// <summary>
		/// Copies title, subject, text and URI field by field; a null request becomes null, which
		/// is then passed on to the library.
		/// </summary>
		private Xamarin.Essentials.ShareTextRequest Convert(ShareTextRequest request)
		{
			if (request == null)
				return null;

			return new Xamarin.Essentials.ShareTextRequest()
			{
				Title = request.Title,
				Subject = request.Subject,
				Text = request.Text,
				Uri = request.Uri
			};
		}
	}
}
