/*
 * Bindable news item with title, author, date, links, tags and HTML content. ShowAsTextAd is the
 * flag it shares with TickModel through IAdModel. The fields carry no modifier and so are private,
 * and every property except Id sets its value through ChangePropertyValue.
 */
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Contracts;
using System;
using System.Collections.ObjectModel;

namespace DravaLix.Mobile.ViewModels.Models
{
    public class SimpleNewsModel : BindableBase, IAdModel
    {
        public Guid Id { get; set; }

        string title;
        public string Title
        {
            get { return title; }
            set { this.ChangePropertyValue(ref title, value); }
        }

        string authorName;
        public string AuthorName
        {
            get { return authorName; }
            set { this.ChangePropertyValue(ref authorName, value); }
        }

        DateTime publicationDate;
        public DateTime PublicationDate
        {
            get { return publicationDate; }
            set { this.ChangePropertyValue(ref publicationDate, value); }
        }

        /// <summary>
        /// Both links are typed as Uri, so malformed text must be rejected or converted before it
        /// is assigned.
        /// </summary>
        Uri imageUrl;
        public Uri ImageUrl
        {
            get { return imageUrl; }
            set { this.ChangePropertyValue(ref imageUrl, value); }
        }

        /// <summary>
        /// Only code in this assembly can replace the collection, but any holder of the reference
        /// can still add or remove tags.
        /// </summary>
        ObservableCollection<string> tags;
        public ObservableCollection<string> Tags
        {
            get { return tags; }
            internal set { this.ChangePropertyValue(ref tags, value); }
        }

        Uri url;
        public Uri Url
        {
            get { return url; }
            set { this.ChangePropertyValue(ref url, value); }
        }

        string htmlContent;
        public string HtmlContent
        {
            get { return htmlContent; }
            set { this.ChangePropertyValue(ref htmlContent, value); }
        }

        bool showAsTextAd;
        public bool ShowAsTextAd
        {
            get { return showAsTextAd; }
            set { this.ChangePropertyValue(ref showAsTextAd, value); }
        }
    }
}
