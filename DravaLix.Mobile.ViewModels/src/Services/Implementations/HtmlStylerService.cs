/*
 * Wraps news HTML in a head that carries a CSS file's text, adds a viewport meta tag that fixes
 * the scale, and puts the content inside a div.
 */
using System.Text;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.Services.Implementations
{
    public class HtmlStylerService : IHtmlStylerService
    {
        private readonly ILogger iLogger;
        private readonly ITextFileManager iTextFileManager;
        private readonly IViewModelsConfiguration iViewModelsConfiguration;

        public HtmlStylerService(ILogger iLogger, ITextFileManager iTextFileManager,
            IViewModelsConfiguration iViewModelsConfiguration)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iTextFileManager = Guard.ArgumentNotNullAndReturn(iTextFileManager, nameof(iTextFileManager));
            this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
        }

        public string ApplyStyle(string htmlContent)
        {
            // The CSS is read again on every call, using the file name from configuration.
            var css = iTextFileManager.GetContent(iViewModelsConfiguration.NewsContentCssName);
            // Content that already contains the CSS text is returned unchanged, so styling an
            // already styled result does not wrap it twice. Null passes through as null.
            if (htmlContent == null || htmlContent.Contains(css)) { return htmlContent;}

            var htmlContentBuilder = new StringBuilder("<head><style>" + css + "</style></head>");

            htmlContentBuilder
                .Append("<meta name='viewport' content='initial-scale=1.0, maximum-scale=1.0, user-scalable=no' />")
                .Append("<div>")
                  .Append(htmlContent)
                .Append("</div>");

            // Newlines are replaced with spaces so the logged content stays on one log line. The
            // incoming content is logged, not the wrapped result.
            iLogger.LogDebug("HTML content:\n" + htmlContent.Replace('\n', ' '));
            return htmlContentBuilder.ToString();
        }
    }
}
