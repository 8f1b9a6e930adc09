/*
 * Plain data holder for one news item: a title, body, link, image link, publish and expiry dates
 * and a view order. The constructor sets all seven values and each property reads or writes its
 * field directly, with no checks. DashboardLicenseInfo builds these from a server reply, filling
 * the dates with DateTime.MinValue and the order with 0, since the reply carries only the four
 * strings.
 */
using System;

namespace DorveTo
{
    public class QlmNewsArticle : INewsArticle
    {
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
        public string Body
        {
            get
            {
                return body;
            }
            set
            {
                body = value;
            }
        }
        public DateTime PublishedDate
        {
            get
            {
                return publishedDate;
            }
            set
            {
                publishedDate = value;
            }
        }
        public DateTime ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
            }
        }
        public int ViewOrder
        {
            get
            {
                return viewOrder;
            }
            set
            {
                viewOrder = value;
            }
        }
        /// <summary>
        /// Parameters are positional and url precedes imageUrl, so swapping two string arguments
        /// compiles silently but stores the links in the wrong fields.
        /// </summary>
        public QlmNewsArticle(string title, string url, string imageUrl, string body, DateTime publishedDate, DateTime expiryDate, int viewOrder)
        {
            this.title = title;
            this.url = url;
            this.imageUrl = imageUrl;
            this.body = body;
            this.publishedDate = publishedDate;
            this.expiryDate = expiryDate;
            this.viewOrder = viewOrder;
        }
        public string ImageUrl
        {
            get
            {
                return imageUrl;
            }
            set
            {
                imageUrl = value;
            }
        }
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }
        /// <summary>
        /// Nulls are accepted and stored unchanged; nothing here substitutes an empty string.
        /// </summary>
        private string title, imageUrl, url, body;
        private DateTime publishedDate, expiryDate;
        private int viewOrder;
    }
}
