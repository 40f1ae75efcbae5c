/*
 * Loads a Xamarin.Forms page from its XAML, logging rather than rethrowing any load error.
 */
#region Using Directives

using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using Xamarin.Forms.Xaml;

#endregion	

namespace DravaLix.Mobile.Presentation.Views
{
	public partial class TermsConditionsView : BaseContentPage
	{
		public TermsConditionsView(ILogger iLogger) : base(iLogger)
		{
			try
			{
				InitializeComponent();
			}
			catch (System.Exception exception)
			{
				iLogger.LogError(exception);
			}
		}

		/// <summary>
		/// Resolves the logger from the service locator, then chains to the logging constructor.
		/// </summary>
		public TermsConditionsView() : this(ServiceLocator.Resolve<ILogger>()) { }
	}
}
