/*
 * Builds pager links for a list page from a PagingInfo and a caller-supplied URL builder.
 */
using System;
using System.Web;
using System.Web.Mvc;
using ProjectDirector.Web.Models;
using System.Text;

namespace System.Web.Mvc.Html
{
    public static class PagingHelpers
    {
        /// <summary>
        /// Makes one anchor per page from 1 to TotalPages, with its href from pageUrl(i), and gives
        /// the current page the class selected. With TotalPages 3 and CurrentPage 2, three links
        /// appear and the second is marked. Zero pages yields an empty string.
        /// </summary>
        public static MvcHtmlString PageLinks(this HtmlHelper html, PagingInfo pagingInfo, Func<int, string> pageUrl)
        {
            StringBuilder result = new StringBuilder();

            for (int i = 1; i <= pagingInfo.TotalPages; i++)
            {
                TagBuilder tag = new TagBuilder("a");
                tag.MergeAttribute("href", pageUrl(i));
                tag.InnerHtml = i.ToString();
                if (i == pagingInfo.CurrentPage)
                    tag.AddCssClass("selected");
                result.AppendLine(tag.ToString());
            }

            return MvcHtmlString.Create(result.ToString());
        }
    }
}
