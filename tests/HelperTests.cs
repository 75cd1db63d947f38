/*
 * Renders the PageLinks and DatePicker helpers through a bare HtmlHelper and checks the exact
 * markup they return.
 */
using System.Text.RegularExpressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using ProjectDirector.Web.Models;
using Xunit;

namespace ProjectDirector.Tests
{
    public class HelperTests
    {
        static HtmlHelper Html = new HtmlHelper(new ViewContext(), new ViewPage());

        [Fact]
        public void PageLinksGivesOneLinkPerPageAndMarksTheCurrentOne()
        {
            // 41 items at 20 per page makes 3 pages, hence three links, with page 2 marked
            // selected.
            var paging = new PagingInfo { CurrentPage = 2, ItemsPerPage = 20, TotalItems = 41 };

            string html = Html.PageLinks(paging, i => "/Employee/List?page=" + i).ToString();

            Assert.Equal(3, Regex.Matches(html, "<a ").Count);
            Assert.Contains("<a href=\"/Employee/List?page=3\">3</a>", html);
            Assert.Contains("<a class=\"selected\" href=\"/Employee/List?page=2\">2</a>", html);
        }

        [Fact]
        public void DatePickerInputCarriesIdNameAndValueAndItsScriptTargetsTheId()
        {
            string html = Html.DatePicker("StartDate", "Employee.StartDate", "01/02/2010");

            // The script must select the input by the id argument, not by the dotted name.
            Assert.Contains("$(\"#StartDate\").datepicker({", html);
            Assert.Contains("<input type=\"text\" value=\"01/02/2010\" id=\"StartDate\" name=\"Employee.StartDate\"", html);
        }
    }
}
