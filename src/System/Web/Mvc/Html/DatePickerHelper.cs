/*
 * Renders a text input together with a script that turns it into a jQuery UI date picker, opened
 * from a calendar icon and using day/month/year format.
 */
using System.Text;
using System.Web.Mvc;

namespace System.Web.Mvc.Html
{
    public static class DatePickerHelper
    {
        #region DatePicker
        /// <summary>
        /// The same id feeds both the script's #id selector and the input's id attribute, which is
        /// how the picker finds this input. The result is a plain string rather than an
        /// MvcHtmlString.
        /// </summary>
        public static string DatePicker(this HtmlHelper htmlHelper, string id, string name, string value)
        {
            
            StringBuilder script = new StringBuilder();

            script.AppendLine("<script language=\"javascript\" type=\"text/javascript\">");
            script.AppendLine("$(function () {");
            script.AppendLine("$(\"#" + id + "\").datepicker({");
            script.AppendLine("showOn: \"button\",");
            script.AppendLine("buttonImage: \"/Content/images/icon-calendar.gif\",");
            script.AppendLine("dateFormat: 'dd/mm/yy',");
            script.AppendLine("buttonImageOnly: true");
            script.AppendLine(" });");
            script.AppendLine("});");
            script.AppendLine("</script>");
            script.AppendLine("<input type=\"text\" value=\"" + value + "\" id=\"" + id + "\" name=\"" + name + "\" class=\"SmallTextBox\" />");             

            return script.ToString();
        }
        #endregion
    }
}
